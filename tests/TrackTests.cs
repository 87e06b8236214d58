// Every track builder builds a whole track in the scenes that use it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TrackTests
{
    /// <summary>
    /// Yields twenty level rows and then five single-scene rows. For world 2, level 3 the row is
    /// "TrackBuilder2x3", "world2x3", "world7x3": the harder scene uses world number plus five with
    /// the same level. The single-scene rows pass null, so only difficulty 0 is checked for them.
    /// </summary>
    public static IEnumerable<object[]> Builders()
    {
        for (int world = 1; world <= 5; world++)
        {
            for (int level = 1; level <= 4; level++)
            {
                yield return new object[] { "TrackBuilder" + world + "x" + level, "world" + world + "x" + level, "world" + (world + 5) + "x" + level };
            }
        }
        yield return new object[] { "MenuEmptyTrack", "Menu", null };
        yield return new object[] { "CreditsTrack", "Credits", null };
        yield return new object[] { "PurchasesTrack", "Purchases", null };
        yield return new object[] { "RateAppTrack", "RateApp", null };
        yield return new object[] { "GameCompleteTrack", "GameComplete", null };
    }

    [Theory]
    [MemberData(nameof(Builders))]
    public void EveryTrackBuilderBuildsAWholeTrack(string builder, string scene, string harderScene)
    {
        G.Launch(3);
        // The base scene must build at difficulty 0. When a harder scene exists, the same builder
        // class must build it at difficulty 1.
        Check(builder, scene, 0);
        if (harderScene != null)
        {
            Check(builder, harderScene, 1);
        }
    }

    static void Check(string builderName, string scene, int difficulty)
    {
        // Saves the current log length so that only lines written after this load are searched for
        // "exception".
        int from = Host.Lines.Count;
        G.Find<SceneLoader>().LoadLevel(scene);
        G.Loaded(scene, scene == "Menu" ? 2 : 1);
        Assert.DoesNotContain(Host.Lines.Skip(from), l => l.Contains("exception"));
        TrackBuilder builder = G.Find<TrackBuilder>();
        Assert.Equal(builderName, builder.GetType().Name);
        Assert.Equal(difficulty, builder.difficulty);

        // The end is set before the trailing ground, and only that ground lies past it.
        List<Transform> pieces = new List<Transform>();
        foreach (Transform piece in GameObject.FindWithTag("TrackGenerated").transform)
        {
            pieces.Add(piece);
        }
        // Counts the ground pieces expected past the end. For example, a trackStartLengthEmpty of
        // 2.1 gives Ceiling(8.4) = 9 pieces.
        int trailing = (int)Math.Ceiling(LevelProperties.trackStartLengthEmpty * 4);
        // The 0.01 tolerance keeps a piece placed exactly at endOfTrackZ from being missed through
        // float rounding.
        List<Transform> past = pieces.Where(p => p.position.z >= LevelProperties.endOfTrackZ - 0.01f).ToList();
        Assert.Equal(trailing, past.Count);
        Assert.All(past, p => Assert.Equal("GroundSimple(Clone)", p.name));
        // The pivot should sit one scaled step past each trailing piece. For example, an end at
        // 100 with 9 pieces and a scale factor of 2 gives 118.
        Assert.Equal(LevelProperties.endOfTrackZ + trailing * builder.GetScaleZFactor(), builder.GetPivotZ(), 0.01);

        // Falling 5 below the lowest point the track reached kills.
        Assert.Equal(Math.Min(0, pieces.Min(p => p.position.y)), builder.GetMinPivotY(), 3);
        PlayerCollisionTrigger front = GameObject.FindWithTag("PlayerFront").GetComponent<PlayerCollisionTrigger>();
        // deathMinY is non-public, so it is read by reflection. If the field is renamed, GetField
        // returns null and this line throws instead of failing an assertion.
        float deathMinY = (float)typeof(PlayerCollisionTrigger).GetField("deathMinY", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(front);
        Assert.Equal(builder.GetMinPivotY() - 5, deathMinY);
    }
}
