// The rules and branches the jobs rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void LaneDistanceCountsTheWrapOnlyWithLateralTeleportAndSetsTheGroundBeforeAnObstacle()
    {
        G.Launch();
        G.Click("play");
        G.Until("world1x1");
        TrackBuilder builder = G.Find<TrackBuilder>();
        // Distance sets the previous row's gap lanes, then measures the new gaps against them.
        int Distance(int[] last, params int[] next)
        {
            builder.SetLastGap(last);
            return builder.CalculateBiggestGapDistanceOverX(next);
        }
        // From lane 0, gaps {3, 4} give 3 while {4} alone gives 4, so the closest new lane decides
        // the result.
        Assert.Equal(3, Distance(new[] { 0 }, 3, 4));
        Assert.Equal(4, Distance(new[] { 0 }, 4));
        Assert.Equal(2, Distance(new[] { 0, 4 }, 2));
        // Reusing lanes of the previous row gives 0.
        Assert.Equal(0, Distance(new[] { 1, 3 }, 3, 1));

        // Two ground slots per lane of the distance, then difficultyDecrease more.
        builder.SetLastGap(new[] { 0 });
        float z = builder.GetPivotZ();
        int grounds = Host.Objects().Count(go => go.name == "GroundSimple(Clone)");
        builder.FillGroundForNextObstacleGap(new[] { 3, 4 });
        // The distance from lane 0 to {3, 4} is 3, so the slots are 3 * 2 + difficultyDecrease;
        // each adds one ground piece and one GetScaleZFactor along z.
        int slots = 3 * 2 + LevelProperties.difficultyDecrease;
        Assert.Equal(grounds + slots, Host.Objects().Count(go => go.name == "GroundSimple(Clone)"));
        Assert.Equal(z + slots * builder.GetScaleZFactor(), builder.GetPivotZ(), 0.001);

        // The harder run wraps across the edges: lanes 0 and 4 are neighbours.
        G.Find<SceneLoader>().LoadLevel("world6x1");
        G.Until("world6x1");
        builder = G.Find<TrackBuilder>();
        // With wrapping, 0 to 4 is one lane, 1 to 4 is two (1, 0, 4), and 2 to 0 is two either
        // way.
        Assert.Equal(1, Distance(new[] { 0 }, 4));
        Assert.Equal(1, Distance(new[] { 0 }, 3, 4));
        Assert.Equal(2, Distance(new[] { 1 }, 4));
        Assert.Equal(2, Distance(new[] { 2 }, 0));
    }

    [Fact]
    public void WallSimpleMergesWalledLanesAndNeverRepeatsTheLastRandomGap()
    {
        G.Launch();
        G.Click("play");
        G.Until("world1x1");
        WallSimple walls = G.Find<WallSimple>();
        // Lane k sits at x (k - 2) * 2: a gap at lane 2 (x 0) leaves -5..-1 and 1..5, while gaps
        // at lanes 0 and 4 leave one piece over lanes 1 to 3, -3..3.
        Assert.Equal(new[] { "-5..-1", "1..5" }, Pieces(walls.Generate(new[] { 2 })));
        Assert.Equal(new[] { "-3..3" }, Pieces(walls.Generate(new[] { 0, 4 })));
        Assert.Equal(new[] { "-5..5" }, Pieces(walls.Generate(new int[0])));
        // An int argument leaves that one lane open: 4 gives a single piece from -5 to 3.
        Assert.Equal(new[] { "-5..3" }, Pieces(walls.Generate(4)));

        // last starts at 4, the lane the Generate(4) call above left open.
        int last = 4;
        HashSet<int> seen = new HashSet<int>();
        for (int i = 0; i < 40; i++)
        {
            List<string> pieces = Pieces(walls.Generate());
            int[] open = Enumerable.Range(0, 5).Where(k => !pieces.Any(p => Covers(p, (k - 2) * 2))).ToArray();
            Assert.Single(open);
            Assert.NotEqual(last, open[0]);
            // An edge gap leaves one piece; an inner gap splits the wall in two.
            Assert.Equal(open[0] == 0 || open[0] == 4 ? 1 : 2, pieces.Count);
            last = open[0];
            seen.Add(last);
        }
        // Forty draws must reach all five lanes.
        Assert.Equal(5, seen.Count);
    }

    /// <summary>
    /// Each piece's first child collider gives its x extent, rounded to a "min..max" string and
    /// sorted by min, so the result does not depend on child order.
    /// </summary>
    static List<string> Pieces(GameObject wallParent)
    {
        List<string> pieces = new List<string>();
        foreach (Transform piece in wallParent.transform)
        {
            Bounds b = piece.GetChild(0).GetComponent<BoxCollider>().bounds;
            pieces.Add(Mathf.RoundToInt(b.min.x) + ".." + Mathf.RoundToInt(b.max.x));
        }
        return pieces.OrderBy(p => int.Parse(p.Split("..")[0])).ToList();
    }

    static bool Covers(string piece, int x)
    {
        string[] ends = piece.Split("..");
        return int.Parse(ends[0]) < x && x < int.Parse(ends[1]);
    }

    [Fact]
    public void OnlyPastTheWinLineIsALevelWonAndNeverInTheMenu()
    {
        G.Launch();
        for (int i = 0; i < 3; i++)
        {
            // Three frames past the line while in the menu must not count as a win.
            PlaceAt(LevelProperties.endOfTrackZ + LevelProperties.trackStartLengthEmpty);
        }
        Assert.Empty(G.Events("level-completed"));
        Assert.Equal(0, G.Count("sound played: success"));

        G.Click("play");
        G.Until("world1x1");
        float line = LevelProperties.endOfTrackZ + LevelProperties.trackStartLengthEmpty * 0.3f;
        for (int i = 0; i < 3; i++)
        {
            // Three frames 0.2 short of the line are not a win; reaching it is.
            PlaceAt(line - 0.2f);
        }
        Assert.Empty(G.Events("level-completed"));
        for (int i = 0; i < 3; i++)
        {
            PlaceAt(line);
        }
        // One event after three frames at the line, so the win is recorded once.
        Assert.Single(G.Events("level-completed"));
        Assert.Equal(1, G.Count("sound played: success"));
    }

    /// <summary>Puts the player at z on the ground before the next frame.</summary>
    static void PlaceAt(float z)
    {
        // Setting position rather than localPosition puts the player at world z 0 height, whatever
        // its parent.
        GameObject.FindWithTag("Player").transform.position = new Vector3(0, 0, z);
        G.Frames(1);
    }

    [Fact]
    public void ALevelIsEitherWonOrLostNeverBoth()
    {
        G.Launch();
        G.Click("play");
        G.Until("world1x1");
        GameController game = G.Find<GameController>();
        // GameOver then Victory: only the loss counts, so the level reloads with no completion and
        // no saved progress.
        game.GameOver();
        game.Victory();
        G.Loaded("world1x1", 2, 90);
        Assert.Empty(G.Events("level-completed"));
        Assert.Equal(0, G.Progress(1));

        game = G.Find<GameController>();
        // In the reverse order the win counts and level 2 loads, with no third load of level 1.
        game.Victory();
        game.GameOver();
        G.Until("world1x2", 90);
        Assert.Equal(2, G.Count("scene loaded: world1x1"));
        Assert.Single(G.Events("level-completed"));
        G.NoExceptions();
    }

    [Fact]
    public void SavedProgressNeverGoesDown()
    {
        G.PlayFrom(1, 3);
        // The level is set to 2 while 3 is saved: winning still leads to world1x3, and progress
        // stays at 3.
        GlobalProperties.currentLevelNumber = 2;
        G.Find<GameController>().Victory();
        G.Until("world1x3");
        Assert.Equal(3, G.Progress(1));
    }

    [Fact]
    public void Worlds1And2AreFreeAndOnlyKey765UnlocksAnother()
    {
        // Key 765 unlocks world 4, and 764 leaves world 5 locked.
        G.Launch(1, ("unlocked-world-4", 765), ("unlocked-world-5", 764));
        List<string> shown = new List<string>();
        for (int world = 1; world <= 6; world++)
        {
            shown.Add(G.CanClick("play") ? "play" : G.CanClick("unlock-ad") ? "ad" : "none");
            G.Click("next");
        }
        Assert.Equal(new[] { "play", "play", "ad", "play", "ad", "ad" }, shown);
    }

    [Fact]
    public void HeldMenuKeysStepAtMostOnceEvery013Seconds()
    {
        G.Launch();
        // 48 held frames move six worlds, from 1 to 7, one step per eight frames.
        G.Frames(48, KeyCode.RightArrow);
        Assert.Equal("World 7 0%", G.World());
    }

    [Fact]
    public void MutingSoundPlaysNothingAndUnmutingClicks()
    {
        G.Launch();
        // With sound muted no click plays, including for the music toggle.
        int clicks = G.Count("sound played: menu-click");
        G.Click("sound");
        G.Click("next");
        G.Click("music");
        Assert.Equal(clicks, G.Count("sound played: menu-click"));
        Assert.Equal(1, G.Count("sound paused: music1"));
        G.Click("sound");
        Assert.Equal(clicks + 1, G.Count("sound played: menu-click"));

        // Music muted: a level's own track is loaded but not played.
        G.Click("previous");
        G.Click("play");
        G.Until("world1x1");
        // With music muted the level's music2 is not played.
        Assert.Equal(0, G.Count("sound played: music2"));
    }

    [Fact]
    public void MessagesShowTheirButtonsAfter18SecondsAndGoAfterTheirDuration()
    {
        G.Launch();
        // A half-second message is still shown after 25 frames and gone after 35.
        MessageCanvas.DisplayMessage("hello", 0.5f);
        G.Frames(25);
        Assert.Contains("hello", G.Texts());
        G.Frames(10);
        Assert.DoesNotContain("hello", G.Texts());

        MessageCanvas.DisplayRedMessageWithBackButton("bye");
        // The red message's back button cannot be clicked at 100 frames but can at 115, and
        // clicking it loads the menu a second time.
        G.Frames(100);
        Assert.Contains("bye", G.Texts());
        Assert.False(G.CanClick("back"));
        G.Frames(15);
        G.Click("back");
        G.Loaded("Menu", 2);
        G.NoExceptions();
    }
}
