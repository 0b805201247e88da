/*
 * Drives the game from a console. Main sets culture, platform and screen width from the arguments,
 * hands scene building to Scenes, opens the Garage, and then passes each input line to Run. Run
 * turns a line's words into one action. It either works on a named object's components by
 * reflection (Find, then Click or Set, with Convert turning words into parameter values) or
 * changes Input, and then steps Host so the game reacts before the next line. Run catches and
 * prints any failure inside a command, so one bad line does not end the session.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Stands in for Unity's player: starts in "Garage", then reads one command a line from standard
/// input and passes it to the game as a player's input would reach it.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Numbers the game and Show print, such as positions and fill amounts, then use a dot as
        // the decimal mark whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Contains("android")) Application.platform = RuntimePlatform.Android;
        // The device's screen width: "width 1920".
        int width = Array.IndexOf(args, "width");
        // The value is the word after "width", so "width 1920" sets Screen.width to 1920.
        if (width >= 0) Screen.width = Parse<int>(args[width + 1]);
        // Sets Host.BuildScene to Scenes.Build before the first level is loaded.
        Scenes.Install();
        Host.LoadLevel("Garage");
        Host.Frame();
        Console.WriteLine("Garage loaded. Commands: load, click, wait, tilt, drag, release, set, show, quit.");
        string line;
        // Stops at end of input (ReadLine gives null) or at a line that is "quit" once trimmed;
        // every other line, blank ones included, goes to Run.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
    }

    /// <summary>Runs one command line; a mistake is reported and the program goes on.</summary>
    public static void Run(string line)
    {
        // Empty entries are dropped, so "click  A  B" and "click A B" are the same; a blank line
        // gives no words and returns at once.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                case "load":
                    // The race type must be set before LoadLevel, because Scenes.Build copies
                    // RaceType into Player for a race level. "load 1003_2 2" loads stage 1003_2 as
                    // a timed race, and leaving the number out resets it to 0.
                    Scenes.RaceType = w.Length > 2 ? Parse<int>(w[2]) : 0;
                    Host.LoadLevel(w[1]);
                    Host.Frame();
                    break;
                case "click":
                    // The scene name before the click shows afterwards whether the handler loaded
                    // another level.
                    string level = Application.loadedLevelName;
                    // "click OBJECT METHOD WORDS...": the words from the fourth on are the
                    // method's arguments, converted to its parameter types in Click.
                    Click(Find(w[1]), w[2], w.Skip(3).ToArray());
                    Host.Frame();
                    // A scene the click loaded shows after its first frame.
                    if (Application.loadedLevelName != level) Host.Frame();
                    break;
                case "wait": Host.Run(Parse<float>(w[1])); break;
                // tilt sets only the accelerometer's x, which keeps its value until the next tilt;
                // y and z are always 0.
                case "tilt": Input.acceleration = new Vector3(Parse<float>(w[1]), 0f, 0f); Host.Frame(); break;
                case "drag":
                    // drag holds the first button and moves the mouse by x for one frame only. The
                    // button stays down afterwards, so later drags continue one press until
                    // release. mouseX goes back to 0 so later frames see no movement.
                    Input.mouseButtons[0] = true;
                    Input.mouseX = Parse<float>(w[1]);
                    Host.Frame();
                    Input.mouseX = 0f;
                    break;
                case "release": Input.mouseButtons[0] = false; Host.Frame(); break;
                // The words after the member are joined with single spaces, so a value can hold
                // spaces.
                case "set": Set(Find(w[1]), w[2], string.Join(" ", w.Skip(3))); break;
                // With no name, every root's tree is printed; with a name, only that object's
                // subtree.
                case "show": Show(w.Length > 1 ? Find(w[1]).transform : null); break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (IndexOutOfRangeException)
        {
            // Reached when a command has fewer words than it indexes, such as "click" alone
            // reading w[1].
            Console.WriteLine("missing argument: " + line);
        }
        catch (Exception e)
        {
            // Any other failure prints its message and the loop goes on. This includes a handler's
            // own exception, which Click unwraps.
            Console.WriteLine("error: " + e.Message);
        }
    }

    /// <summary>A path from a root object ("PanelUI/Button_right"), or from any object of that first name.</summary>
    static GameObject Find(string path)
    {
        // Splits at the first slash only: "A/B/C" looks for an object named "A" with child path
        // "B/C".
        string[] parts = path.Split(new[] { '/' }, 2);
        // Roots are tried first, then every object below them, depth-first. The first object whose
        // name matches and that has the rest of the path wins. A later object of the same name is
        // used only when earlier ones lack the child path.
        foreach (GameObject root in Host.Roots.Concat(Host.Roots.SelectMany(r => Below(r.transform)).Select(t => t.gameObject)))
        {
            if (root.name != parts[0]) continue;
            Transform t = parts.Length > 1 ? root.transform.FindChild(parts[1]) : root.transform;
            if (t != null) return t.gameObject;
        }
        throw new ArgumentException("no object at " + path);
    }

    /// <summary>
    /// Yields every descendant of t depth-first, each child before its own children; t itself is
    /// not included.
    /// </summary>
    static System.Collections.Generic.IEnumerable<Transform> Below(Transform t)
    {
        foreach (Transform child in t)
        {
            yield return child;
            foreach (Transform x in Below(child)) yield return x;
        }
    }

    /// <summary>
    /// What only the activity's answer to a paid order calls. Billing answers unpaid, so no
    /// player's click reaches it.
    /// </summary>
    static readonly string[] PaidAnswers = { "CarUpgrade.Upgrade", "SocketUI.AddSocket" };

    /// <summary>Calls the public method of the object's component that has it, as an NGUI button does.</summary>
    static void Click(GameObject go, string method, string[] args)
    {
        if (!go.activeInHierarchy) throw new ArgumentException(go.name + " is not active");
        // NGUI sends no click to a disabled button.
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.enabled) throw new ArgumentException(go.name + " is disabled");
        foreach (Component c in go.GetComponents<Component>())
        {
            // Takes the first public instance method of that name whose required parameters the
            // words can fill. Extra words are ignored, and optional parameters left out take their
            // defaults. Components are tried in GetComponents order, so the first one with a match
            // handles the click.
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Count(p => !p.IsOptional) <= args.Length);
            if (m == null) continue;
            // The check uses the type that matched, so a method of the same name on another type
            // is still called.
            if (PaidAnswers.Contains(c.GetType().Name + "." + method)) throw new ArgumentException(method + " answers a paid order; no click reaches it");
            ParameterInfo[] ps = m.GetParameters();
            object[] values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            try
            {
                m.Invoke(c, values);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the handler's own exception in place of the reflection wrapper, so Run
                // prints the handler's message.
                throw e.InnerException;
            }
            return;
        }
        throw new ArgumentException(go.name + " has no method " + method);
    }

    /// <summary>Sets a field or property of a component: "Car._currentSpeed 30", "Transform.localPosition 0,0,10".</summary>
    static void Set(GameObject go, string member, string value)
    {
        string[] parts = member.Split('.');
        // Matches the type's short name, without namespace. A member with no dot makes parts[1]
        // throw IndexOutOfRange, which Run reports as a missing argument.
        Component c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == parts[0]);
        if (c == null) throw new ArgumentException(go.name + " has no " + parts[0]);
        // A public field of that name wins over a property; a read-only property falls through to
        // the error.
        FieldInfo f = c.GetType().GetField(parts[1]);
        PropertyInfo p = c.GetType().GetProperty(parts[1]);
        if (f != null) f.SetValue(c, Convert(value, f.FieldType));
        else if (p != null && p.CanWrite) p.SetValue(c, Convert(value, p.PropertyType));
        else throw new ArgumentException(parts[0] + " has no " + parts[1]);
    }

    static object Convert(string s, Type type)
    {
        if (type == typeof(Vector3))
        {
            // Numbers are comma-separated with no spaces; "1,2" becomes (1, 2, 0), with z
            // defaulting to 0.
            float[] v = s.Split(',').Select(Parse<float>).ToArray();
            return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
        }
        // Enum values are parsed by member name, case-sensitively.
        if (type.IsEnum) return Enum.Parse(type, s);
        // Other types (int, float, bool, string) go through ChangeType with invariant culture; a
        // word that does not parse throws, and Run prints it.
        return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
    }

    static T Parse<T>(string s) { return (T)Convert(s, typeof(T)); }

    static void Show(Transform t, int depth = 0)
    {
        if (t == null)
        {
            foreach (GameObject root in Host.Roots) Show(root.transform);
            return;
        }
        GameObject go = t.gameObject;
        // Each depth indents two spaces. "(inactive)" reflects only the object's own flag, so a
        // child under an inactive parent prints without it.
        string line = new string(' ', depth * 2) + go.name + (go.activeSelf ? "" : " (inactive)")
            + " pos " + t.localPosition + " scale " + t.localScale;
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is UILabel label) line += " text \"" + label.text + "\"";
            // Fill is printed only below 1, to two decimals: 0.456 prints "fill 0.46".
            if (c is UISprite sprite) line += " sprite \"" + sprite.spriteName + "\"" + (sprite.fillAmount < 1f ? " fill " + sprite.fillAmount.ToString("0.##") : "");
            if (c is UIButton button) line += " button \"" + button.normalSprite + "\"" + (button.enabled ? "" : " disabled");
            if (c is UITextList list) line += " lines [" + string.Join(", ", list.lines) + "]";
            if (c is CarWheel wheel) line += " angle " + wheel._currentWheelAngle;
        }
        Console.WriteLine(line);
        foreach (Transform child in t) Show(child, depth + 1);
    }
}
