// The host that does Unity's part: it registers the scenes (Scenes.cs), loads the title scene and runs the player loop,
// one command a line from standard input, until the input ends or the game quits. The README lists the commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program {
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    /// <summary>
    /// The builders must be registered before LoadScene(0), which otherwise logs that the scene is
    /// not in the build and does nothing. Since no scene is active yet, scene 0 is built at once
    /// rather than at the end of a frame. Only a FormatException from a parse is caught, and it is
    /// reported as "cannot do". A line that is empty after trimming, or that begins with #, is
    /// skipped.
    /// </summary>
    public static void Main() {
        Scenes.Register();
        SceneManager.LoadScene(0);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            bool done;
            try { done = Execute(line); } catch (FormatException) { done = false; }
            if (!done) Console.WriteLine("cannot do: " + line);
        }
        if (Application.quitRequested) Console.WriteLine("the game quit");
    }

    /// <summary>
    /// Splits at the first space: "key Space 3" gives the command "key" and the rest "Space 3". An
    /// unknown command returns false, which Main reports.
    /// </summary>
    static bool Execute(string line) {
        int space = line.IndexOf(' ');
        string word = space < 0 ? line : line.Substring(0, space), rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (word) {
            case "frames": return Frames(int.Parse(rest, Invariant));
            // The time becomes a whole number of frames of Time.frameLength each, rounded to the
            // nearest count, with halves going to the even one.
            case "seconds": return Frames((int)Math.Round(float.Parse(rest, Invariant) / Time.frameLength));
            case "key": return Press(rest, true);
            case "button": return Press(rest, false);
            case "axis": {
                var (axis, value) = NameAndNumber(rest);
                if (value == null) return false;
                Input.SetAxis(axis, value.Value);
                return true;
            }
            case "joysticks":
                // "joysticks 2" gives the names "Controller 1" and "Controller 2"; 0 leaves no
                // names.
                Input.SetJoystickNames(Enumerable.Range(1, int.Parse(rest, Invariant)).Select(i => "Controller " + i).ToArray());
                return true;
            case "mouse": {
                var xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (xy.Length != 2) return false;
                Input.MoveMouse(float.Parse(xy[0], Invariant), float.Parse(xy[1], Invariant));
                return true;
            }
            case "call": return Call(rest);
            case "touch": return Touch(rest, Physics.BeginContact);
            case "untouch": return Touch(rest, Physics.EndContact);
            case "print": return Print(rest);
            case "statics": return Statics();
        }
        return false;
    }

    /// <summary>
    /// Stops early once the game quits. A count of zero or less runs no frame but still counts as
    /// done.
    /// </summary>
    static bool Frames(int count) {
        for (int i = 0; i < count && !Application.quitRequested; i++) PlayerLoop.RunFrame();
        return true;
    }

    // A name, then a number if the last word is one.
    static (string, float?) NameAndNumber(string text) {
        // "Space 3" gives ("Space", 3) and "a b" gives ("a b", null). A lone word such as "3" has
        // no space before it, so it stays a name.
        int space = text.LastIndexOf(' ');
        if (space > 0 && float.TryParse(text.Substring(space + 1), NumberStyles.Float, Invariant, out var number))
            return (text.Substring(0, space), number);
        return (text, null);
    }

    // The key or button goes down, stays held for N frames, then goes up on one more frame.
    static bool Press(string text, bool isKey) {
        var (name, frames) = NameAndNumber(text);
        KeyCode key = KeyCode.None;
        // A key name must match a KeyCode member, or nothing is pressed and no frame runs. Button
        // names are passed on unchecked.
        if (isKey && !Enum.TryParse(name, out key)) return false;
        void Set(bool pressed) { if (isKey) Input.SetKey(key, pressed); else Input.SetButton(name, pressed); }
        Set(true);
        // "key Space 3" holds the key for 3 frames and releases it on a fourth, so 4 frames pass.
        // A fraction is cut off, so 2.7 holds for 2 frames.
        Frames((int)(frames ?? 1));
        Set(false);
        return Frames(1);
    }

    // What a button, slider or event trigger does: the public method of the scene's first active component of that type.
    static bool Call(string text) {
        var (target, number) = NameAndNumber(text);
        int dot = target.LastIndexOf('.');
        // In "call Type.Method 0.5" the type is looked up by its full name in the game's own
        // assembly, and the method name is whatever follows the last dot.
        var type = dot < 0 ? null : typeof(ObjectsManager).Assembly.GetType(target.Substring(0, dot));
        var method = type?.GetMethod(target.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public);
        // Objects are searched in tree order, so the first active object carrying the component
        // wins. A component on an inactive object is never called.
        var component = type == null ? null : AllObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
        // The argument count must match: without a number the method must take no parameters, and
        // with one it must take exactly one.
        if (method == null || component == null || method.GetParameters().Length != (number == null ? 0 : 1)) return false;
        // The number is converted to the parameter's type, so 3 reaches an int parameter as 3.
        var args = number == null ? null : new object[] { Convert.ChangeType(number.Value, method.GetParameters()[0].ParameterType, Invariant) };
        // An exception thrown inside the method is printed to standard error, and the command
        // still counts as done.
        try { method.Invoke(component, args); } catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        return true;
    }

    static bool Touch(string text, Action<GameObject, GameObject> contact) {
        // "touch Player 1, Base1" is split at the comma and each name is resolved by Find. Any
        // other count, or a name that finds nothing, fails without a contact.
        var names = text.Split(',');
        var objects = names.Select(n => Find(n.Trim())).ToArray();
        if (names.Length != 2 || objects.Any(o => o == null)) return false;
        contact(objects[0], objects[1]);
        return true;
    }

    /// <summary>
    /// Depth first: each root is followed by all its descendants before the next root.
    /// </summary>
    static IEnumerable<GameObject> AllObjects() => SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Tree);
    static IEnumerable<GameObject> Tree(GameObject o) =>
        new[] { o }.Concat(Enumerable.Range(0, o.transform.childCount).SelectMany(i => Tree(o.transform.GetChild(i).gameObject)));

    // A name, active objects first, or a path such as "Player 1/Explosion".
    static GameObject Find(string path) {
        var names = path.Split('/');
        // The first name is matched anywhere in the tree, with active objects before inactive
        // ones; OrderBy is stable, so tree order decides among equals. Each later name must be a
        // direct child, and a missing one makes the result null.
        var found = AllObjects().Where(o => o.name == names[0]).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
        foreach (var name in names.Skip(1)) found = found?.transform.FindChild(name)?.gameObject;
        return found;
    }

    static bool Print(string path) {
        var o = Find(path);
        if (o == null) return false;
        Console.WriteLine($"{path}: active {o.activeInHierarchy}, tag {o.tag}, position {o.transform.position}");
        // The class chain is walked from the component's own type up to Component, so inherited
        // fields print too, under the component's type name. MonoBehaviour's own members are left
        // out.
        foreach (var component in o.GetComponents<Component>())
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                if (type != typeof(MonoBehaviour))
                    foreach (var (name, value) in State(component, type))
                        Console.WriteLine($"  {component.GetType().Name}.{name} = {Format(value)}");
        return true;
    }

    // All the fields of the game's scripts; the public fields and properties of the engine's components.
    static IEnumerable<(string, object)> State(Component component, Type type) {
        const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
        // The game's scripts, being outside the engine's assembly, show private fields as well.
        // Engine types show public fields and those properties that take no index.
        if (type.Assembly != typeof(Component).Assembly)
            return type.GetFields(declared | BindingFlags.NonPublic).Select(f => (Name(f), f.GetValue(component)));
        return type.GetFields(declared).Select(f => (f.Name, f.GetValue(component)))
            .Concat(type.GetProperties(declared).Where(p => p.GetIndexParameters().Length == 0).Select(p => (p.Name, p.GetValue(component))));
    }

    static bool Statics() {
        Console.WriteLine("scene = " + SceneManager.GetActiveScene().buildIndex);
        var engine = new[] { typeof(Time), typeof(Cursor), typeof(Screen), typeof(RenderSettings), typeof(PlayerPrefs) };
        // Types whose names contain '<' are left out. The rest are sorted by name and follow the
        // listed engine classes; constants are not printed.
        var game = typeof(ObjectsManager).Assembly.GetTypes().Where(t => !t.Name.Contains('<')).OrderBy(t => t.Name);
        foreach (var type in engine.Concat(game))
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!field.IsLiteral) Console.WriteLine($"{type.Name}.{Name(field)} = {Format(field.GetValue(null))}");
        return true;
    }

    /// <summary>
    /// "&lt;speed&gt;k__BackingField" prints as "speed"; other names stay as they are.
    /// </summary>
    static string Name(FieldInfo field) => field.Name.StartsWith("<") ? field.Name.Substring(1, field.Name.IndexOf('>') - 1) : field.Name;

    static string Format(object value) {
        // The order of cases matters. GameObject and Component come before other engine objects,
        // and string and IDictionary come before IEnumerable, since a string would otherwise print
        // as a list of characters.
        switch (value) {
            case null: return "null";
            // The pattern already rules out a null reference, so this test can be true only
            // through the engine Object's own ==. Such an object prints as destroyed.
            case GameObject o: return o == null ? "destroyed" : o.name;
            case Component c: return c == null ? "destroyed" : $"{c.name} ({c.GetType().Name})";
            case UnityEngine.Object asset:
                // Other engine objects, such as a Material, print their name and each field not
                // declared on UnityEngine.Object, formatted in turn.
                return asset.name + " [" + string.Join(", ", asset.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => f.DeclaringType != typeof(UnityEngine.Object)).Select(f => Name(f) + ": " + Format(f.GetValue(asset)))) + "]";
            case string s: return "\"" + s + "\"";
            // At most three decimals with no trailing zeros: 0.5 prints as 0.5 and 1.23456 as
            // 1.235.
            case float f: return f.ToString("0.###", Invariant);
            case IDictionary d: return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ": " + Format(d[k]))) + "}";
            case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
            default: return Convert.ToString(value, Invariant);
        }
    }
}
