using System;
using System.IO;
using UnityEngine;
using Xunit;

// the tests share the engine's statics, as the scenes of one Unity process do
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    // runs the player's commands and gives what it printed
    public static string Run(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        // Output is captured per call. The finally restores the console even when a command
        // throws.
        Console.SetOut(output);
        try
        {
            foreach (var command in commands)
                Player.Run(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static T Script<T>() where T : MonoBehaviour
    {
        // Gives the first loaded script of type T, or null.
        return PlayerLoop.Scripts().Find(s => s is T) as T;
    }
}
