// Shared test helper: starts the program as a fresh process would, drives frames and input through
// the host surface, reads the event log, and steers through a level with a small autopilot.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class G
{
    static string prefs;

    static G()
    {
        AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
        {
            if (prefs != null)
            {
                File.Delete(prefs);
            }
        };
    }

    /// <summary>A first launch: new PlayerPrefs file, optional saved ints, then the menu.</summary>
    public static void Launch(int seed = 1, params (string key, int value)[] saved)
    {
        if (prefs != null)
        {
            File.Delete(prefs);
        }
        prefs = Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid().ToString("N") + ".prefs");
        File.WriteAllLines(prefs, saved.Select(s => s.key + "=" + s.value));
        Restart(seed);
    }

    /// <summary>A new process on the same PlayerPrefs file, run up to the menu.</summary>
    public static void Restart(int seed = 1)
    {
        foreach (Type type in typeof(TrackBuilder).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsLiteral && !f.IsInitOnly)
                {
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
            if (type.TypeInitializer != null)
            {
                // TypeInitializer.Invoke is a no-op once the type is initialised on this runtime,
                // so the initialiser is called through a small emitted method instead.
                DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }
        Host.Echo = false;
        Program.Start(seed, prefs);
        Frames(12);
        Assert.Equal("Menu", Host.SceneName);
    }

    /// <summary>Runs n frames holding keys, through the program's frame command.</summary>
    public static void Frames(int n, params KeyCode[] keys)
    {
        Assert.Equal("", Program.Run(n + " " + string.Join(" ", keys)));
    }

    public static void Click(string button)
    {
        Assert.Equal("", Program.Click(button));
    }

    public static bool CanClick(string button)
    {
        return Host.Objects().Any(go => go.activeInHierarchy && go.name == button && go.GetComponent<Button>() != null);
    }

    /// <summary>Runs frames holding keys or a touch until done (at most max frames); false if never done.</summary>
    public static bool Hold(Func<bool> done, int max, float? touchX, params KeyCode[] keys)
    {
        string touch = touchX.HasValue ? " touch:" + touchX.Value.ToString(CultureInfo.InvariantCulture) : "";
        for (int i = 0; i < max && !done(); i++)
        {
            Assert.Equal("", Program.Run("1 " + string.Join(" ", keys) + touch));
        }
        return done();
    }

    /// <summary>Runs frames until the named scene has loaded, then one more so its scripts started.</summary>
    public static void Until(string scene, int max = 120)
    {
        Assert.True(Hold(() => Host.SceneName == scene, max, null), "scene " + scene + " not loaded; at " + Host.SceneName);
        Frames(1);
    }

    /// <summary>Runs frames until the scene has been loaded n times since the launch.</summary>
    public static void Loaded(string scene, int n, int max = 120)
    {
        Assert.True(Hold(() => Count("scene loaded: " + scene) == n, max, null), scene + " not loaded " + n + " times");
        Frames(1);
    }

    /// <summary>Launch with saved progress and the world unlocked, play it and wait for the level.</summary>
    public static void PlayFrom(int world, int levelsWon)
    {
        Launch(1, ("last-world-played", world), ("unlocked-world-" + world, 765), ("last-completed-level-world-" + world, levelsWon));
        Click("play");
        Until("world" + world + "x" + Math.Min(levelsWon + 1, 4));
    }

    public static int Count(string text)
    {
        return Host.Lines.Count(l => l.Contains(text));
    }

    /// <summary>Simulated time of the last log line containing text.</summary>
    public static float TimeOf(string text)
    {
        string line = Host.Lines.Last(l => l.Contains(text));
        return float.Parse(line.Substring(1, line.IndexOf(']') - 1), CultureInfo.InvariantCulture);
    }

    public static List<string> Events(string name)
    {
        return UnityEngine.Cloud.Analytics.UnityAnalytics.Events.Where(e => e.Key == name)
            .Select(e => string.Join(",", e.Value.Where(kv => kv.Key != "system-time").Select(kv => kv.Key + "=" + kv.Value))).ToList();
    }

    /// <summary>The active texts on screen.</summary>
    public static List<string> Texts()
    {
        return Host.Objects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<UnityEngine.UI.Text>())
            .Where(t => t != null).Select(t => t.text).ToList();
    }

    public static string World()
    {
        MenuController menu = Find<MenuController>();
        return menu.worldsLabels.Single(l => l.activeSelf).name + " " + menu.message.GetComponent<UnityEngine.UI.Text>().text;
    }

    public static T Find<T>() where T : Component
    {
        return Host.Objects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public static Vector3 PlayerAt => GameObject.FindWithTag("Player").transform.position;

    public static void NoExceptions()
    {
        Assert.DoesNotContain(Host.Lines, l => l.Contains("exception:"));
    }

    public static int Progress(int world)
    {
        return PlayerPrefs.GetInt(GameController.PLAYER_PREF_LAST_COMPLETED_LEVEL_WORLD_KEY + world);
    }

    // ---- autopilot ----

    static readonly float[] Lanes = { -4, -2, 0, 2, 4 };
    const float Ahead = 20f;

    /// <summary>Steers frame by frame until done (default: the scene changes) or maxFrames.</summary>
    public static void Drive(Func<bool> done = null, int maxFrames = 3000)
    {
        string scene = Host.SceneName;
        done = done ?? (() => Host.SceneName != scene);
        for (int i = 0; i < maxFrames && !done(); i++)
        {
            Frames(1, Steer() is KeyCode key ? new[] { key } : new KeyCode[0]);
        }
    }

    /// <summary>
    /// For each lane centre, where it is first blocked ahead (a trigger over it, or no floor under
    /// it); the next obstacle row is the nearest block, and the player heads for the nearest lane
    /// still open there, preferring the one that stays open longest.
    /// </summary>
    static KeyCode? Steer()
    {
        GameObject player = GameObject.FindWithTag("Player");
        if (player == null)
        {
            return null;
        }
        Vector3 p = player.transform.position;
        List<BoxCollider> boxes = Host.ActiveColliders().Where(b => b.transform.root != player.transform && !b.name.StartsWith("Boundary")).ToList();
        List<Bounds> triggers = boxes.Where(b => b.isTrigger).Select(b => b.bounds).Where(b => b.max.z > p.z - 0.2f && b.min.z < p.z + Ahead).ToList();
        // A floor counts if the player can get onto it: ramps climb at most 2 above the foot.
        List<Bounds> floors = boxes.Where(b => !b.isTrigger).Select(b => b.bounds)
            .Where(b => b.max.z > p.z && b.min.z < p.z + Ahead && b.max.y <= p.y + 2.1f).OrderBy(b => b.min.z).ToList();
        float[] blocked = Lanes.Select(x => Blocked(x, p, triggers, floors)).ToArray();
        float row = blocked.Min();
        int[] open = Enumerable.Range(0, 5).Where(k => blocked[k] > row + 0.5f).ToArray();
        if (open.Length == 0)
        {
            return null;
        }
        float target = Lanes[open.OrderBy(k => Math.Round(Math.Abs(Lanes[k] - p.x), 1)).ThenByDescending(k => blocked[k]).First()];
        float step = player.GetComponent<PlayerCharacterController>().horizontalSpeed;
        if (target > p.x + step / 2)
        {
            return KeyCode.RightArrow;
        }
        return target < p.x - step / 2 ? KeyCode.LeftArrow : (KeyCode?)null;
    }

    static float Blocked(float x, Vector3 p, List<Bounds> triggers, List<Bounds> floors)
    {
        float first = p.z + Ahead;
        foreach (Bounds b in triggers.Where(b => b.min.x < x + 0.3f && b.max.x > x - 0.3f))
        {
            first = Math.Min(first, b.min.z);
        }
        float covered = p.z;
        foreach (Bounds b in floors.Where(b => b.min.x <= x - 0.3f && b.max.x >= x + 0.3f))
        {
            if (b.min.z > covered + 0.05f)
            {
                break;
            }
            covered = Math.Max(covered, b.max.z);
        }
        return Math.Min(first, covered);
    }
}
