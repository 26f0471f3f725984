/*
 * Checks the settings scene, the game list and the hub that hands results to Android, each through
 * Play. Tests that change shared statics such as Application.hasQuit or Settings.gameType set them
 * back at the end, so later tests start from the defaults.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SettingsChoosesTheGameTypeAndQuitsOnTheBackKey()
    {
        Assert.Contains("1this is number", Play.Run("load Settings", "call selectGameType 1"));
        Assert.Contains("scene 0", Play.Run("call gotoMainMenu"));
        // Loading alone must not quit; only Escape followed by the 0.1 s wait does.
        Assert.DoesNotContain("quit", Play.Run("load Settings", "wait 0.1"));
        Assert.Contains("quit", Play.Run("key Escape", "wait 0.1"));
        Application.hasQuit = false;
        Settings.gameType = 0;
    }

    [Fact]
    public void TheGameListShowsEachGamesRulesAndLoadsScenes()
    {
        // Each SceneLoader method is paired with the title its dialog should show, read two at a
        // time.
        var games = new[] { "numbermemory", "Number memory game", "verbalmemory", "Verbal memory game",
            "visualmemory", "Visual memory game", "corsiblock", "Corsi block tapping game" };
        for (var i = 0; i < games.Length; i += 2)
        {
            var output = Play.Run("load SceneLoader", "wait 0.1", "call " + games[i], "show");
            Assert.Contains("titleText text \"" + games[i + 1] + "\"", output);
            Assert.Contains("dialogBox\n", output);
            Assert.Contains("gameList inactive", output);
        }
        var closed = Play.Run("call closeClicked", "show");
        Assert.Contains("dialogBox inactive", closed);
        Assert.Contains("gameList\n", closed);
        Assert.Contains("VerbalMemory\nscene VerbalMemory", Play.Run("call LoadScene VerbalMemory"));
        Assert.Contains("scene NextCorsi", Play.Run("load SceneLoader", "key Escape", "wait 0.1"));
    }

    [Fact]
    public void TheHubShowsItsToastOpensGamesAndHandsTheResultsBack()
    {
        GameSceneData.GetInstance().Clear();
        // Leaves a Verbal memory record for onBackClick to send; the records are cleared first, so
        // the list holds only this test's games.
        Play.Run("load VerbalMemory", "wire noBtn noBtnClicked", "call StartGame", "click noBtn", "click noBtn", "click noBtn");
        Assert.Contains("android: android.widget.Toast.makeText(getApplicationContext(), java.lang.String(You are in second activity), 0)\n"
            + "android: makeText.show()", Play.Run("load toastScript", "wait 0.1"));
        var scenes = new[] { "submitButtonClick", "NumberMemory", "visualmemory", "VisualMemory", "corsiBlock", "corsiScene",
            "verbalMemory", "VerbalMemory", "howToPlay", "HowToPlayGame" };
        for (var i = 0; i < scenes.Length; i += 2)
            Assert.Contains("scene " + scenes[i + 1], Play.Run("load toastScript", "call " + scenes[i]));
        var output = Play.Run("load toastScript", "call onBackClick");
        // The Android call receives the same text that ConvertToString gives, and the quit comes
        // right after it.
        Assert.Contains("android: com.lorvotec.braintrain.MainActivity.CallFromUnity(getApplicationContext(), "
            + GameSceneData.ConvertToString() + ")\nquit", output);
        Assert.Contains("'gameId' : 'Verbal memory'", output);
        Application.hasQuit = false;
    }
}
