using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the scene, then reads a command a line and runs a frame after each.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Scene.Load();
        Engine.Step();
        Console.WriteLine("Commands: click LABEL, press KEY..., wait SECONDS, look");
        string line;
        while ((line = Console.ReadLine()) != null && Run(line))
        {
        }
    }

    /// <summary>
    /// Runs one command and its frames; false once the game has asked for another level.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
        int frames = 1;
        switch (words[0].ToLowerInvariant())
        {
            case "click":
                if (!Click(argument))
                    Console.WriteLine("No active button shows \"" + argument + "\".");
                break;
            case "press":
                Input.Press(argument.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                break;
            case "wait":
                if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    frames = Math.Max(1, Mathf.RoundToInt(seconds / Time.fixedDeltaTime));
                else
                    Console.WriteLine("wait takes a number of seconds.");
                break;
            case "look":
                Look(UnityEngine.Object.FindObjectOfType<Canvas>().transform, 0);
                break;
            default:
                Console.WriteLine("Unknown command. Commands: click LABEL, press KEY..., wait SECONDS, look");
                break;
        }
        for (int i = 0; i < frames && Application.loadedLevelName == null; i++)
            Engine.Step();
        if (Application.loadedLevelName == null)
            return true;
        Console.WriteLine("The game loads the level \"" + Application.loadedLevelName + "\".");
        return false;
    }

    /// <summary>
    /// Clicks the first active button whose name, text or sprite name, on it or below it, is the label.
    /// </summary>
    public static bool Click(string label)
    {
        Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => Labelled(b.transform, label));
        if (button == null)
            return false;
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
        }
        return true;
    }

    static bool Labelled(Transform t, string label)
    {
        return string.Equals(t.name, label, StringComparison.OrdinalIgnoreCase)
            || string.Equals(t.GetComponent<Text>()?.text, label, StringComparison.OrdinalIgnoreCase)
            || string.Equals(t.GetComponent<Image>()?.sprite?.name, label, StringComparison.OrdinalIgnoreCase)
            || t.Cast<Transform>().Any(child => child.gameObject.activeSelf && Labelled(child, label));
    }

    /// <summary>
    /// Prints the active objects below the parent, indented, with what each shows; a run of
    /// childless siblings that show the same is printed once, with its count.
    /// </summary>
    static void Look(Transform parent, int depth)
    {
        string last = null;
        int repeats = 0;
        foreach (Transform t in parent)
        {
            if (!t.gameObject.activeSelf)
                continue;
            string shown = new string(' ', 2 * depth) + t.name;
            Text text = t.GetComponent<Text>();
            if (text != null)
                shown += " \"" + text.text.Replace("\n", " / ") + "\"";
            Image image = t.GetComponent<Image>();
            if (image != null && image.sprite != null)
                shown += " [" + image.sprite.name + "]";
            Animator animator = t.GetComponent<Animator>();
            if (animator != null)
                shown += " {" + string.Join(", ", animator.parameters.Select(p => p.Key + ": " + p.Value)) + "}";
            if (t.localScale.x != 1f || t.localScale.y != 1f)
                shown += " scale " + t.localScale;
            if (shown == last && t.childCount == 0)
            {
                repeats++;
                continue;
            }
            PrintRepeats(repeats, depth);
            Console.WriteLine(shown);
            last = t.childCount == 0 ? shown : null;
            repeats = 0;
            Look(t, depth + 1);
        }
        PrintRepeats(repeats, depth);
    }

    static void PrintRepeats(int repeats, int depth)
    {
        if (repeats > 0)
            Console.WriteLine(new string(' ', 2 * depth) + "(and " + repeats + " more like it)");
    }
}
