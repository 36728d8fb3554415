/*
 * Plays text commands against the live scene: Run splits a line on spaces, dispatches on the first
 * word and, once the command returns, calls Host.LoadPending. Objects are looked up by name
 * through Find. Call, Set and Show search the GameObject and then each of its components, in the
 * order Targets lists them. TryConvert turns a word into the parameter or field type a member
 * needs, and Show walks a dotted path with Member and prints the end value through Format. Bad
 * input ends in an exception, from a parse or an ArgumentException, which Program catches and
 * prints.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// Turns a typed line into what a player does: taps, clicks on buttons, walking and looking.
public static class Commands
{
    public static void Run(string line)
    {
        // Empty entries are dropped, so extra spaces are harmless; a blank line gives no words and
        // returns before LoadPending.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        switch (w[0])
        {
            case "frames":
                // A missing word makes the index throw, and a non-numeric one makes the parse
                // throw; either way LoadPending is skipped.
                Host.Frames(int.Parse(w[1]));
                break;
            case "tap":
                Host.Tap();
                break;
            case "touch":
                // The phase name is matched case-sensitively against TouchPhase, e.g. "touch Began
                // 10 20".
                Host.Touch(Enum.Parse<TouchPhase>(w[1]), new Vector2(Number(w[2]), Number(w[3])));
                break;
            case "call":
                Call(Find(w[1]), w[2], w.Length > 3 ? w[3] : null);
                break;
            case "enter":
            case "exit":
                // The message goes to the first-named object's scripts with the second object's
                // Collider, so "enter Coin FPSController" plays the player walking into the coin;
                // DontRequireReceiver keeps an object with no handler from raising an error.
                Find(w[1]).SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find(w[2]).GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
                break;
            case "move":
                Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                break;
            case "turn":
                Find(w[1]).transform.rotation = Quaternion.Euler(Number(w[2]), Number(w[3]), Number(w[4]));
                break;
            case "set":
                Set(Find(w[1]), w[2], w[3]);
                break;
            case "show":
                Show(Find(w[1]), w.Length > 2 ? w[2] : null);
                break;
            default:
                throw new ArgumentException("unknown command " + w[0]);
        }
        // Runs only after a command that returned normally.
        Host.LoadPending();
    }

    // Any object of the scene by name, inactive ones too, as a button's reference reaches them.
    public static GameObject Find(string name)
    {
        // With duplicate names, the first one in Host.Objects wins.
        var go = Host.Objects.FirstOrDefault(o => o.name == name);
        if (go == null)
        {
            throw new ArgumentException("no object named " + name);
        }
        return go;
    }

    static float Number(string s)
    {
        // Invariant culture keeps "1.5" meaning one and a half whatever the machine's locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static object[] Targets(GameObject go)
    {
        // The GameObject itself comes first, then all its components, Transform included, so
        // GameObject methods and fields shadow same-named component ones.
        return new object[] { go }.Concat(go.GetComponents<Component>()).ToArray();
    }

    // Like a button's OnClick: the object's own methods first, then its components'; with a number,
    // an int overload is taken before the others.
    static void Call(GameObject go, string method, string arg)
    {
        foreach (var target in Targets(go))
        {
            // Only methods whose parameter count fits are kept: none without an argument, one with
            // it. OrderBy puts false before true and is stable, so int overloads sort first; "call
            // Shop Buy 3" tries Buy(int) before Buy(string).
            var candidates = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1))
                .OrderBy(m => arg == null || m.GetParameters()[0].ParameterType != typeof(int));
            foreach (var m in candidates)
            {
                object value = null;
                // An overload whose parameter type can't take the word is skipped for the next
                // one; a string parameter always takes it.
                if (arg != null && !TryConvert(arg, m.GetParameters()[0].ParameterType, out value))
                {
                    continue;
                }
                var result = m.Invoke(target, arg == null ? null : new[] { value });
                if (m.ReturnType != typeof(void))
                {
                    // Only non-void results are printed, through Format.
                    Console.WriteLine(Format(result));
                }
                // The first successful call ends the search, so a later component with the same
                // method never runs.
                return;
            }
        }
        throw new ArgumentException("no public method " + method + " on " + go.name + " that takes " + (arg ?? "no argument"));
    }

    static void Set(GameObject go, string field, string text)
    {
        foreach (var target in Targets(go))
        {
            // Only public fields are looked up, not properties; the first target whose field
            // exists and accepts the text gets it.
            var f = target.GetType().GetField(field);
            if (f != null && TryConvert(text, f.FieldType, out var value))
            {
                f.SetValue(target, value);
                return;
            }
        }
        throw new ArgumentException("no public field " + field + " on " + go.name + " that takes " + text);
    }

    static bool TryConvert(string text, Type type, out object value)
    {
        // Success is judged by the final null check, so any type matched by no branch fails.
        value = null;
        if (type == typeof(string))
        {
            value = text;
        }
        else if (type == typeof(int) && int.TryParse(text, out var i))
        {
            value = i;
        }
        else if (type == typeof(float) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var f))
        {
            value = f;
        }
        else if (type == typeof(bool) && bool.TryParse(text, out var b))
        {
            value = b;
        }
        else if (type.IsEnum && Enum.TryParse(type, text, true, out var e))
        {
            value = e;
        }
        else if (type == typeof(GameObject))
        {
            value = Host.Objects.FirstOrDefault(o => o.name == text);
        }
        else if (typeof(Component).IsAssignableFrom(type))
        {
            // Several objects may share the name; the first that carries the component supplies
            // it.
            value = Host.Objects.Where(o => o.name == text).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
        }
        else if (typeof(Object).IsAssignableFrom(type))
        {
            // Any other UnityEngine.Object type is loaded from Resources by path and dropped if it
            // is of the wrong type.
            value = Resources.Load(text);
            value = type.IsInstanceOfType(value) ? value : null;
        }
        return value != null;
    }

    // The object's active state, then the value at a path of fields and properties: dots go
    // deeper, and a dictionary entry is named by its key.
    static void Show(GameObject go, string path)
    {
        // Printed even when no path is given.
        Console.WriteLine(go.name + " active: " + go.activeInHierarchy);
        if (path == null)
        {
            return;
        }
        // Example: "show Backpack itemsDictionary.Wood.count" finds the InventoryBackpack
        // component as the first target with itemsDictionary, takes the entry whose key prints as
        // Wood, then reads its count field.
        var parts = path.Split('.');
        var current = Targets(go).FirstOrDefault(t => Member(t, parts[0], out _));
        if (current == null)
        {
            throw new ArgumentException("no field or property " + parts[0] + " on " + go.name);
        }
        // The loop starts again from parts[0], now resolved on the target found above.
        foreach (var part in parts)
        {
            // Each step replaces current; a null midway fails the next step, since Member finds no
            // type on null.
            if (!Member(current, part, out current))
            {
                throw new ArgumentException("no " + part + " in " + path);
            }
        }
        Console.WriteLine(path + " = " + Format(current));
    }

    static bool Member(object target, string name, out object value)
    {
        value = null;
        if (target is IDictionary dictionary)
        {
            // Keys are compared by ToString, so enum keys are named as they print.
            var key = dictionary.Keys.Cast<object>().FirstOrDefault(k => k.ToString() == name);
            value = key == null ? null : dictionary[key];
            return key != null;
        }
        // A non-numeric name or one past the end falls through to fields and properties, so
        // "Count" still works on a list.
        if (target is IList list && int.TryParse(name, out var index) && index < list.Count)
        {
            value = list[index];
            return true;
        }
        var type = target?.GetType();
        var f = type?.GetField(name);
        var p = type?.GetProperty(name);
        if (f == null && p == null)
        {
            return false;
        }
        // A field wins over a property of the same name.
        value = f != null ? f.GetValue(target) : p.GetValue(target);
        return true;
    }

    static string Format(object value)
    {
        if (value is IDictionary dictionary)
        {
            // Dictionaries print only their keys.
            return "{" + string.Join(", ", dictionary.Keys.Cast<object>()) + "}";
        }
        // Strings are enumerable but are kept whole; other collections print their elements via
        // ToString.
        if (value is IEnumerable list && !(value is string))
        {
            return "[" + string.Join(", ", list.Cast<object>()) + "]";
        }
        return value == null ? "null" : value.ToString();
    }
}
