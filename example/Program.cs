/*
 * Runs a text console over the game: it reads lines from standard input until World.quit is set,
 * input ends, or a trimmed line reads quit. Each non-blank line is echoed with "> " and passed to
 * Do, which dispatches on its first word. Any exception a command throws, such as a missing word,
 * a bad number or an unknown object name, is printed as "Error:" and the loop goes on to the next
 * line. show and inspect name objects by their hierarchy path from Path.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host: starts the first scene, then runs frames while it reads the player's actions, one
/// a line, from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        string line;
        // World.quit is tested before each read, so it can end the loop without further input; the
        // trim lets " quit " stop it too.
        while (!World.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Only spaces split words, so a tab stays inside a word.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A line of spaces gives no words and is skipped without being echoed.
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line);
            try
            {
                Do(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
    }

    private static void Do(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes "0.5" parse with a dot on any machine locale.
                World.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "send":
                // A word after the fourth is ignored; with only three words null is sent as the
                // argument.
                Find(words[1]).SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
                break;
            case "touch":
                World.Touch(Find(words[1]), Find(words[2]));
                break;
            case "leave":
                World.Leave(Find(words[1]), Find(words[2]));
                break;
            case "tap":
                World.Tap();
                break;
            case "show":
                Show();
                break;
            case "inspect":
                Inspect(Find(words[1]));
                break;
            default:
                Console.WriteLine("Commands: wait S, send OBJECT METHOD [ARG], touch A B, leave A B, tap, show, inspect OBJECT, quit");
                break;
        }
    }

    private static GameObject Find(string name)
    {
        // The exception's message reaches the console through the catch in Main.
        return GameObject.Find(name) ?? throw new ArgumentException("no object " + name);
    }

    private static object Argument(string word)
    {
        // int is tried first, so "3" becomes an int, "3.5" a float, "1e3" the float 1000 and "abc"
        // stays a string.
        if (int.TryParse(word, out int i)) return i;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        return word;
    }

    private static void Show()
    {
        // An object with both a Text and a Slider prints two lines; a slider value of 0.5 prints
        // as 0.50.
        foreach (GameObject go in World.All.Where(o => o.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            Slider slider = go.GetComponent<Slider>();
            if (text != null && text.enabled && text.text != "") Console.WriteLine($"{Path(go)}: {text.text}");
            if (slider != null) Console.WriteLine($"{Path(go)}: {slider.value:F2}");
        }
    }

    private static void Inspect(GameObject go)
    {
        Console.WriteLine($"{Path(go)} at {go.transform.position}, active {go.activeSelf}, in hierarchy {go.activeInHierarchy}");
        // Transform is skipped because its position is already on the header line; only public
        // instance fields are listed, not properties.
        foreach (Component component in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            Console.WriteLine("  " + component.GetType().Name);
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Console.WriteLine($"    {field.Name} = {Format(field.GetValue(component))}");
            }
        }
    }

    private static string Format(object value)
    {
        // Unity's == reports a destroyed object as null even though the reference is set, so it
        // prints "null" rather than throwing on name.
        if (value is UnityEngine.Object o) return o == null ? "null" : o.name ?? o.GetType().Name;
        // Strings are enumerable too and are excluded so they print as text; nested lists recurse
        // through Format.
        if (value is IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        return value?.ToString() ?? "null";
    }

    private static string Path(GameObject go)
    {
        Transform parent = go.transform.parent;
        // Recurses up to the root, giving names such as Canvas/BossHp/Name.
        return parent == null ? go.name : Path(parent.gameObject) + "/" + go.name;
    }
}
