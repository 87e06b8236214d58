// The start: builds the scenes and prefabs, loads the first scene and runs the frames, reading
// one command a line from standard input and printing what happens (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // GAME_SEED fixes the random seed so a run can be repeated; when it is unset or empty the
        // tick count is used, so each run differs, and text that is not an integer makes int.Parse
        // throw before anything starts.
        string seedText = Environment.GetEnvironmentVariable("GAME_SEED");
        int seed = string.IsNullOrEmpty(seedText) ? Environment.TickCount : int.Parse(seedText, CultureInfo.InvariantCulture);
        Start(seed, null);
        string line;
        // ReadLine returns null at end of input, which ends the loop; commands that produce no
        // output print nothing, not even a blank line.
        while ((line = System.Console.ReadLine()) != null)
        {
            string output = Run(line);
            if (output.Length > 0)
            {
                System.Console.WriteLine(output);
            }
        }
    }

    /// <summary>
    /// Set once so that Start can be called again for a new seed without registering the prefabs
    /// and scenes twice, while Host.Reset and the first-scene load still run on every call.
    /// </summary>
    static bool registered;

    /// <summary>Registers the scenes and prefabs once, resets the host and loads the first scene.</summary>
    public static void Start(int seed, string playerPrefsPath)
    {
        if (!registered)
        {
            Prefabs.RegisterAll();
            Scenes.RegisterAll();
            registered = true;
        }
        Host.Reset(seed, playerPrefsPath);
        Host.Log("random seed: " + seed);
        Host.LoadFirstScene(Scenes.FirstScene);
    }

    /// <summary>Runs one command: "N [KEY ...] [touch:X]", "click NAME" or "look".</summary>
    public static string Run(string line)
    {
        // A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps
        // between repeated spaces, so a blank or all-space line gives no words and returns "".
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        // A leading integer makes a frame command: "30 LeftArrow touch:0.5" steps 30 frames with
        // LeftArrow held and a touch at x 0.5.
        if (int.TryParse(words[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out int frames))
        {
            List<KeyCode> keys = new List<KeyCode>();
            float? touchX = null;
            foreach (string word in words.Skip(1))
            {
                // The text after the six-character "touch:" prefix is the x value; if several
                // touch words are given, the last one wins.
                if (word.StartsWith("touch:"))
                {
                    touchX = float.Parse(word.Substring(6), CultureInfo.InvariantCulture);
                }
                else if (Enum.TryParse(word, out KeyCode key))
                {
                    keys.Add(key);
                }
                else
                {
                    // One unknown word rejects the whole line before any input is set or any frame
                    // is stepped.
                    return "unknown key: " + word;
                }
            }
            // The keys and touch stay in effect for every frame of this step and are cleared
            // afterwards, so they do not carry over into the next command.
            Host.SetInput(keys, touchX);
            Host.Step(frames);
            Host.SetInput(null, null);
            return "";
        }
        // A name must be exactly one word, and "click" with no name or extra words falls through
        // to the usage text.
        if (words[0] == "click" && words.Length == 2)
        {
            return Click(words[1]);
        }
        if (words[0] == "look")
        {
            return Look();
        }
        return "commands: N [KEY ...] [touch:X] | click NAME | look";
    }

    /// <summary>Presses the active button with that name, calling what its scene wires to it.</summary>
    public static string Click(string name)
    {
        Host.RunStarts();
        // Only the first active button with this name is pressed, so when two active objects share
        // a name (such as "back"), the order of Host.Objects decides which one is pressed.
        Button button = ActiveButtons().FirstOrDefault(b => b.name == name);
        if (button == null)
        {
            return "no active button '" + name + "'";
        }
        Host.Log("clicked: " + name);
        // An exception from the handler is logged instead of ending the input loop, and the
        // command still returns "".
        try
        {
            button.onClick();
        }
        catch (Exception e)
        {
            Host.Log("exception: " + e.GetType().Name + ": " + e.Message + " in click " + name);
        }
        return "";
    }

    static IEnumerable<Button> ActiveButtons()
    {
        // activeInHierarchy leaves out buttons whose parent is inactive; objects with no Button
        // give null and are filtered out.
        return Host.Objects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Button>()).Where(b => b != null);
    }

    /// <summary>The screen: scene, time, active texts and buttons, player, and the colliders ahead.</summary>
    public static string Look()
    {
        Host.RunStarts();
        StringWriter screen = new StringWriter(CultureInfo.InvariantCulture);
        screen.WriteLine("scene: {0}  time: {1:0.00}", Host.SceneName, UnityEngine.Time.time);
        IEnumerable<GameObject> active = Host.Objects().Where(go => go.activeInHierarchy);
        // Each text is shown with the name of its root object so that it is clear which canvas it
        // belongs to.
        screen.WriteLine("texts: " + string.Join(", ", active.Where(go => go.GetComponent<Text>() != null)
            .Select(go => "\"" + go.GetComponent<Text>().text + "\" [" + go.transform.root.name + "]")));
        screen.WriteLine("buttons: " + string.Join(", ", ActiveButtons().Select(Describe)));
        GameObject player = GameObject.FindWithTag("Player");
        // Without a player, as in the menus, the screen ends after the buttons line.
        if (player == null)
        {
            return screen.ToString().TrimEnd();
        }
        Vector3 p = player.transform.position;
        screen.WriteLine("player: x {0:0.00} y {1:0.00} z {2:0.00}", p.x, p.y, p.z);
        float ahead = LevelProperties.viewDistance;
        List<(float z, string text)> rows = new List<(float, string)>();
        List<Bounds> floors = new List<Bounds>();
        foreach (BoxCollider box in Host.ActiveColliders())
        {
            Bounds b = box.bounds;
            // Skips colliders that end behind the player's z, start beyond the view distance ahead
            // of it, or belong to the player's own hierarchy.
            if (b.max.z < p.z || b.min.z > p.z + ahead || box.transform.root == player.transform)
            {
                continue;
            }
            // Solid boxes are gathered as floors for merging; triggers are listed one by one,
            // except those named with "Boundary", such as BoundaryLeft and BoundaryRight.
            if (!box.isTrigger)
            {
                floors.Add(b);
            }
            else if (!box.name.StartsWith("Boundary"))
            {
                rows.Add((b.min.z, string.Format(CultureInfo.InvariantCulture, "  {0} x {1:0.0}..{2:0.0} y {3:0.0}..{4:0.0} z {5:0.0}..{6:0.0}",
                    box.name, b.min.x, b.max.x, b.min.y, b.max.y, b.min.z, b.max.z)));
            }
        }
        // Floors of the same width that touch along z at about the same height (flat runs and
        // ramp steps) are shown as one stretch.
        List<(Bounds span, float firstTop)> runs = new List<(Bounds, float)>();
        // Sorting by x range and then by start z puts the pieces of one width next to each other
        // in z order, so each floor only needs to be checked against the last run.
        foreach (Bounds b in floors.OrderBy(f => f.min.x).ThenBy(f => f.max.x).ThenBy(f => f.min.z))
        {
            int last = runs.Count - 1;
            // Merges when the x edges match within 0.01, the floor starts no more than 0.01 past
            // the run's end, and its top is within 0.15 of the run's current top: floors x -5..5
            // at z 0..1 and z 1..2, both with top 0, become one run z 0..2.
            if (last >= 0 && Same(runs[last].span.min.x, b.min.x) && Same(runs[last].span.max.x, b.max.x)
                && b.min.z <= runs[last].span.max.z + 0.01f && Math.Abs(b.max.y - runs[last].span.max.y) < 0.15f)
            {
                Bounds span = runs[last].span;
                // The end z grows by Max, and the top moves to the newest piece, so each ramp step
                // is compared with the step before it rather than with the first; firstTop keeps
                // where the stretch began.
                span.max.z = Math.Max(span.max.z, b.max.z);
                span.max.y = b.max.y;
                runs[last] = (span, runs[last].firstTop);
                continue;
            }
            runs.Add((b, b.max.y));
        }
        foreach ((Bounds b, float firstTop) in runs)
        {
            // A flat stretch shows one top, "0.0"; a rising one shows both ends, such as
            // "0.0..2.0".
            string top = Same(firstTop, b.max.y) ? string.Format(CultureInfo.InvariantCulture, "{0:0.0}", firstTop)
                : string.Format(CultureInfo.InvariantCulture, "{0:0.0}..{1:0.0}", firstTop, b.max.y);
            rows.Add((b.min.z, string.Format(CultureInfo.InvariantCulture, "  floor x {0:0.0}..{1:0.0} top {2} z {3:0.0}..{4:0.0}",
                b.min.x, b.max.x, top, b.min.z, b.max.z)));
        }
        screen.WriteLine("ahead (within " + ahead.ToString(CultureInfo.InvariantCulture) + "):");
        // Floors and triggers are ordered together by where they start in z, nearest first.
        foreach ((float z, string text) row in rows.OrderBy(r => r.z))
        {
            screen.WriteLine(row.text);
        }
        return screen.ToString().TrimEnd();
    }

    /// <summary>A button's name, with its icon and "dim" when drawn see-through.</summary>
    static string Describe(Button button)
    {
        // A button with no RawImage is listed by name alone; otherwise its texture name is added
        // in brackets, and an alpha below 1 adds "(dim)".
        RawImage image = button.GetComponent<RawImage>();
        if (image == null)
        {
            return button.name;
        }
        return button.name + (image.texture ? " [" + image.texture.name + "]" : "") + (image.color.a < 1f ? " (dim)" : "");
    }

    static bool Same(float a, float b)
    {
        // Bounds come from float arithmetic, so equality uses a 0.01 tolerance.
        return Math.Abs(a - b) < 0.01f;
    }
}
