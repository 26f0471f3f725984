// Stand-in for Unity's Android player, the start of the game here: builds the scene that Unity would load from the
// scripts' serialized fields, runs its frames, and takes the user's input as typed commands, one a line (README).
// The tests drive the same commands.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Each frame covers a fixed 0.02 seconds of game time and runs at once, where Unity's player
    /// follows the device clock.
    /// </summary>
    const float frame = 0.02f;
    const BindingFlags instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Main()
    {
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Run(string line)
    {
        Console.WriteLine("> " + line);
        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        var rest = words.Skip(1).ToArray();
        try
        {
            switch (words[0])
            {
                case "load": Load(rest); break;
                case "add": Add(Object(rest[0], true), rest.Skip(1)); break;
                case "prefab": Prefab(rest); break;
                case "set": Set(Field(rest[0]), rest[1]); break;
                case "type": Type(Object(rest[0], false), line.Split(new[] { ' ' }, 3).ElementAtOrDefault(2) ?? ""); break;
                case "wire": Wire(rest); break;
                case "call": Call(rest[0], rest.Skip(1).ToArray()); break;
                case "click": Click(Object(rest[0], false)); break;
                case "key": Input.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), rest[0])); break;
                // The touch lasts one frame, only in phase Began; a real touch goes on through
                // Moved and Ended.
                case "touch": Input.touches = new[] { new Touch { position = new Vector2(Number(rest[0]), Number(rest[1])), phase = TouchPhase.Began } }; break;
                case "tilt": Input.acceleration = new Vector3(Number(rest[0]), 0, 0); break;
                case "seed": UnityEngine.Random.InitState(int.Parse(rest[0])); break;
                case "wait":
                    for (var i = (int)Math.Round(Number(rest[0]) / frame); i > 0 && !Application.hasQuit; i--)
                        PlayerLoop.Frame(frame);
                    break;
                case "show": Show(); break;
                default: throw new ArgumentException("no command " + words[0]);
            }
        }
        catch (TargetInvocationException e)
        {
            PlayerLoop.LogError(e.InnerException);
        }
        catch (Exception e)
        {
            Console.WriteLine(e is IndexOutOfRangeException ? "missing words in: " + line : e.Message);
        }
        PlayerLoop.EndScene();
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    static System.Type TypeNamed(string name)
    {
        var type = new[] { typeof(GameObject).Assembly, typeof(MainMenu).Assembly }.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name);
        if (type == null)
            throw new ArgumentException("no script or component " + name);
        return type;
    }

    static GameObject Object(string name, bool make)
    {
        var found = PlayerLoop.objects.FirstOrDefault(o => o.name == name);
        if (found == null && !make)
            throw new ArgumentException("no object " + name);
        return found ?? new GameObject(name);
    }

    // a new scene: an object a script, and one for each of its serialized object and component fields
    static void Load(string[] scripts)
    {
        PlayerLoop.Clear();
        foreach (var name in scripts)
        {
            var script = new GameObject(name).AddComponent(TypeNamed(name));
            foreach (var f in Serialized(script))
            {
                var t = f.FieldType;
                if (f.GetValue(script) == null && typeof(IList).IsAssignableFrom(t))
                    f.SetValue(script, Activator.CreateInstance(t));
                else if (f.GetValue(script) == null && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)))
                {
                    var go = PlayerLoop.objects.FirstOrDefault(o => o.name == f.Name) ?? new GameObject(f.Name);
                    // A Button gets an Image beside it, as a button made in Unity's editor has;
                    // other fields get one component of their own type.
                    Add(go, t == typeof(Button) ? new[] { "Button", "Image" } : new[] { t.Name });
                    f.SetValue(script, Value(go, t));
                }
            }
        }
        new GameObject("Main Camera").AddComponent(typeof(Camera));
        new GameObject("EventSystem").AddComponent(typeof(EventSystem));
    }

    static object Value(GameObject go, System.Type t)
    {
        return t == typeof(GameObject) ? go : (object)go.GetComponents<Component>().Last(c => t.IsInstanceOfType(c));
    }

    static FieldInfo[] Serialized(object script)
    {
        return script.GetType().GetFields(instance).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.DeclaringType.Assembly != typeof(Behaviour).Assembly).ToArray();
    }

    static void Add(GameObject go, System.Collections.Generic.IEnumerable<string> components)
    {
        foreach (var name in components)
        {
            if (name.StartsWith("tag="))
                go.tag = name.Substring(4);
            else if (name != "GameObject" && !typeof(Transform).IsAssignableFrom(TypeNamed(name)))
                go.AddComponent(TypeNamed(name));
        }
    }

    // the field's object leaves the scene, as a prefab asset stands outside it
    static void Prefab(string[] words)
    {
        var field = Field(words[0]);
        PlayerLoop.objects.RemoveAll(o => o.name == words[0]);
        var go = new GameObject(words[0]);
        PlayerLoop.objects.Remove(go);
        Add(go, words.Skip(1));
        field.Item2.SetValue(field.Item1, Value(go, field.Item2.FieldType));
    }

    static Tuple<MonoBehaviour, FieldInfo> Field(string name)
    {
        foreach (var script in PlayerLoop.Scripts())
        {
            var f = Serialized(script).FirstOrDefault(x => x.Name == name);
            if (f != null)
                return Tuple.Create(script, f);
        }
        throw new ArgumentException("no field " + name);
    }

    static void Set(Tuple<MonoBehaviour, FieldInfo> field, string value)
    {
        field.Item2.SetValue(field.Item1, Convert.ChangeType(value, field.Item2.FieldType, CultureInfo.InvariantCulture));
    }

    static void Type(GameObject go, string text)
    {
        var dropdown = go.GetComponent<Dropdown>();
        if (dropdown != null)
        {
            // Unity's dropdown lets a user pick only an existing option; here unknown text is
            // added as a new one and then picked.
            if (!dropdown.options.Any(o => o.text == text))
                dropdown.options.Add(new Dropdown.OptionData(text));
            dropdown.value = dropdown.options.FindIndex(o => o.text == text);
        }
        else if (go.GetComponent<InputField>() != null)
            go.GetComponent<InputField>().text = text;
        else if (go.GetComponent<Text>() != null)
            go.GetComponent<Text>().text = text;
        else
            throw new ArgumentException(go.name + " takes no text");
    }

    static Button ButtonOf(GameObject go)
    {
        var button = go.GetComponent<Button>();
        if (button == null)
            throw new ArgumentException(go.name + " has no Button");
        return button;
    }

    static void Wire(string[] words)
    {
        var button = ButtonOf(Object(words[0], false));
        var args = words.Skip(2).ToArray();
        Method(words[1], args);
        button.onClick.AddListener(() => Call(words[1], args));
    }

    static Tuple<MonoBehaviour, MethodInfo> Method(string name, string[] args)
    {
        foreach (var script in PlayerLoop.Scripts())
        {
            var m = script.GetType().GetMethods().FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            if (m != null)
                return Tuple.Create(script, m);
        }
        throw new ArgumentException("no method " + name);
    }

    static void Call(string name, string[] args)
    {
        var m = Method(name, args);
        var parameters = m.Item2.GetParameters();
        m.Item2.Invoke(m.Item1, args.Select((a, i) => Convert.ChangeType(a, parameters[i].ParameterType, CultureInfo.InvariantCulture)).ToArray());
    }

    static void Click(GameObject go)
    {
        var button = ButtonOf(go);
        if (!go.activeInHierarchy || !button.enabled || !button.interactable)
        {
            // Unity's player ignores such a click without a message; here the reason is printed.
            Console.WriteLine(go.name + (!go.activeInHierarchy ? " is inactive" : !button.enabled ? " is disabled" : " is not interactable"));
            return;
        }
        EventSystem.current.SetSelectedGameObject(go);
        button.onClick.Invoke();
    }

    static string Show(object value)
    {
        if (value is float)
            return ((float)value).ToString("0.##", CultureInfo.InvariantCulture);
        if (value is IList)
            return string.Join(" ", ((IList)value).Cast<object>().Select(Show));
        return value is bool ? value.ToString().ToLower() : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    static bool Plain(System.Type t)
    {
        return t.IsPrimitive || t == typeof(string) || (typeof(IList).IsAssignableFrom(t) && t.IsGenericType && Plain(t.GetGenericArguments()[0]));
    }

    // what a person sees of a component
    static string Seen(Component c)
    {
        var button = c as Button;
        if (button != null)
            return (button.interactable ? "" : " not interactable") + (button.enabled ? "" : " disabled");
        if (c is Image)
        {
            var k = ((Image)c).color;
            return " colour " + string.Join(",", new[] { k.r, k.g, k.b }.Select(x => Math.Round(x * 255)));
        }
        if (c is Slider)
            return " value " + Show(((Slider)c).value);
        var dropdown = c as Dropdown;
        var text = c is Text ? ((Text)c).text : c is InputField ? ((InputField)c).text
            : dropdown != null && dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value].text : null;
        return text == null ? "" : " text \"" + text + "\"";
    }

    static void Show()
    {
        var selected = EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject;
        foreach (var o in PlayerLoop.objects)
        {
            var line = o.name + (o.activeInHierarchy ? "" : " inactive") + string.Concat(o.GetComponents<Component>().Select(Seen));
            if (o == selected)
                line += " selected";
            if (o.transform.position.ToString() != "(0, 0, 0)")
                line += " at " + o.transform.position;
            if (o.transform.localScale.ToString() != "(1, 1, 1)")
                line += " scale " + o.transform.localScale;
            Console.WriteLine(line);
        }
        foreach (var script in PlayerLoop.objects.SelectMany(o => o.GetComponents<MonoBehaviour>()))
            foreach (var f in Serialized(script).Where(f => Plain(f.FieldType)))
                Console.WriteLine(script.GetType().Name + "." + f.Name + " = " + Show(f.GetValue(script)));
    }
}
