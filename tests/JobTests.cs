// One test per job a player sees, driven as the program runs it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from G.Launch or G.PlayFrom, which write a fresh preferences file and reset the
/// program's static fields, so no test sees another's saved progress; tests also run one at a time
/// because that state is shared.
/// </summary>
public class JobTests
{
    [Fact]
    public void LaunchShowsTheMenuOnWorld1OrTheLastWorldPlayed()
    {
        G.Launch();
        // The menu load time is read from the bracketed simulated time on its log line, and it
        // must fall between 0.1 and 0.15 seconds within the frames Restart already ran.
        Assert.InRange(G.TimeOf("scene loaded: Menu"), 0.1f, 0.15f);
        // With no saved keys the menu shows world 1; G.World joins the single active world label's
        // name with the message text.
        Assert.Equal("World 1 0%", G.World());
        Assert.True(G.CanClick("play"));
        Assert.False(G.CanClick("unlock-ad"));
        Assert.Equal(1, G.Count("sound played: music1"));
        Assert.Single(G.Events("app-start"));
        G.NoExceptions();

        // Progress counts completed levels out of four: one level completed in world 2 is 1 of 4,
        // so 25%.
        G.Launch(1, ("last-world-played", 2), ("last-completed-level-world-2", 1));
        Assert.Equal("World 2 25%", G.World());
    }

    [Fact]
    public void BrowsingWorldsChangesTheLabelProgressAndButtons()
    {
        G.Launch(1, ("last-completed-level-world-2", 3));
        MenuController menu = G.Find<MenuController>();
        // A browse button's alpha shows whether that direction is open: 0.3 when dimmed at an end,
        // 1 otherwise.
        float Alpha(GameObject button) => button.GetComponent<RawImage>().color.a;
        Assert.Equal(0.3f, Alpha(menu.worldPreviousButton));

        // Eight frames of a held arrow make exactly one step, since 48 held frames move six worlds
        // in RuleTests.
        G.Frames(8, KeyCode.RightArrow);
        Assert.Equal("World 2 75%", G.World());
        Assert.True(G.CanClick("play"));
        G.Frames(8, KeyCode.UpArrow);
        Assert.Equal("World 3 0%", G.World());
        // World 3 has no saved unlock key, so it offers the ad unlock and hides play.
        Assert.True(G.CanClick("unlock-ad"));
        Assert.False(G.CanClick("play"));
        G.Frames(8, KeyCode.DownArrow);
        G.Frames(8, KeyCode.LeftArrow);
        Assert.Equal("World 1 0%", G.World());

        // Nine clicks from world 1 reach world 10, the last one, where next is dimmed.
        for (int i = 0; i < 9; i++)
        {
            G.Click("next");
        }
        Assert.Equal("World 10 0%", G.World());
        Assert.Equal(0.3f, Alpha(menu.worldNextButton));
        Assert.Equal(1f, Alpha(menu.worldPreviousButton));
        // The click count is taken first so the next check can show that a next at the last world
        // neither moves nor plays a click.
        int clicks = G.Count("sound played: menu-click");
        G.Click("next");
        Assert.Equal("World 10 0%", G.World());
        Assert.Equal(clicks, G.Count("sound played: menu-click"));
        G.Click("previous");
        Assert.Equal("World 9 0%", G.World());
        Assert.Equal(clicks + 1, G.Count("sound played: menu-click"));
        G.NoExceptions();
    }

    [Fact]
    public void MusicAndSoundTogglesChangeTheIconsAndSurviveARestart()
    {
        G.Launch();
        MenuController menu = G.Find<MenuController>();
        Assert.Equal("music-icon", menu.musicMuteButton.texture.name);
        Assert.Equal("sound-icon", menu.audioMuteButton.texture.name);
        // Muting music pauses music1 once and logs one music-muted event, and both buttons switch
        // to their mute textures.
        G.Click("music");
        G.Click("sound");
        Assert.Equal(1, G.Count("sound paused: music1"));
        Assert.Single(G.Events("music-muted"));
        Assert.Equal("music-mute-icon", menu.musicMuteButton.texture.name);
        Assert.Equal("sound-mute-icon", menu.audioMuteButton.texture.name);

        // Restart keeps the same preferences file, so both mutes come back: music1 is not started
        // and the mute icons show.
        G.Restart();
        menu = G.Find<MenuController>();
        Assert.Equal(0, G.Count("sound played: music1"));
        Assert.Equal("music-mute-icon", menu.musicMuteButton.texture.name);
        Assert.Equal("sound-mute-icon", menu.audioMuteButton.texture.name);
        // JoystickButton3 held for eight frames turns music back on, playing music1 and restoring
        // its icon.
        G.Frames(8, KeyCode.JoystickButton3);
        Assert.Equal(1, G.Count("sound played: music1"));
        Assert.Equal("music-icon", menu.musicMuteButton.texture.name);
        G.NoExceptions();
    }

    [Fact]
    public void PlayingWorld1Level1ToAWinSavesItAndLoadsLevel2()
    {
        G.Launch();
        G.Click("play");
        // One frame after play, a loading text is on screen before the level scene arrives.
        G.Frames(1);
        Assert.Contains("loading", G.Texts());
        G.Until("world1x1");
        Assert.Equal("World 1 1", Host.Objects().Single(go => go.name == "MessageCanvas(Clone)").GetComponent<MessageCanvas>().textObj.text);

        // Driving until the level-completed event, not until the scene changes, lets the player's
        // stopping point be checked before level 2 loads.
        G.Drive(() => G.Events("level-completed").Count > 0);
        // The win line lies 30% of the empty start past endOfTrackZ; the player stops there.
        float line = LevelProperties.endOfTrackZ + LevelProperties.trackStartLengthEmpty * 0.3f;
        // The player may be past the line by at most twice playerForwardSpeed.
        Assert.InRange(G.PlayerAt.z, line, line + 2 * LevelProperties.playerForwardSpeed);
        Assert.Equal(1, G.Count("sound played: success"));
        // Level 2 must load within 30 frames of the win.
        G.Until("world1x2", 30);
        Assert.Equal(new[] { "world-number=1,level-number=1" }, G.Events("level-completed"));
        Assert.Empty(G.Events("game-over"));
        // World 1 now has one completed level, and world 1 is saved as the last world played.
        Assert.Equal(1, G.Progress(1));
        Assert.Equal(1, PlayerPrefs.GetInt("last-world-played"));
        G.NoExceptions();
    }

    [Fact]
    public void HittingAWallOrFallingOffLosesAndReloadsTheLevelASecondLater()
    {
        // world1x1's first wall leaves only lane 1 open: running straight in lane 2 hits it.
        G.Launch();
        G.Click("play");
        G.Until("world1x1");
        // With no keys and no touch the player runs straight until the game-over event, within 600
        // frames.
        Assert.True(G.Hold(() => G.Events("game-over").Count > 0, 600, null));
        float died = G.TimeOf("analytics: game-over");
        // A wall death leaves the player at ground height, unlike the fall further down.
        Assert.InRange(G.PlayerAt.y, -0.5f, 0.5f);
        // The sound and the particle share the game-over's simulated time, so all three come in
        // the same frame.
        Assert.Equal(died, G.TimeOf("sound played: explosion-player"));
        Assert.Equal(died, G.TimeOf("particles played: ExplosionParticle"));
        // The second load of world1x1 since launch is the reload after the death.
        G.Loaded("world1x1", 2);
        // The reload comes one second after the death, with at most 0.05 seconds of frame slack.
        Assert.InRange(G.TimeOf("scene loaded: world1x1") - died, 1f, 1.05f);
        Assert.Single(G.Events("game-over"));

        // world1x2 opens with ramps on random lanes; with this seed lane 2 has none.
        G.PlayFrom(1, 1);
        Assert.True(G.Hold(() => G.Events("game-over").Count > 0, 900, null));
        died = G.TimeOf("analytics: game-over");
        // A fall is confirmed by the player being more than 5 below the track's lowest pivot y.
        Assert.True(G.PlayerAt.y < G.Find<TrackBuilder>().GetMinPivotY() - 5);
        Assert.Equal(died, G.TimeOf("sound played: explosion-player"));
        G.Loaded("world1x2", 2);
        Assert.InRange(G.TimeOf("scene loaded: world1x2") - died, 1f, 1.05f);
        Assert.Single(G.Events("game-over"));
        // Two deaths happened in this test, yet each count is 1, so the log and the analytics
        // events start over with each launch.
        Assert.Equal(1, G.Count("sound played: explosion-player"));
        G.NoExceptions();
    }

    [Theory]
    [InlineData(1)] // on the purchases track, leaps off a ramp toward a portal
    [InlineData(2)] // and falls fast onto a rising ramp
    public void EdgesWrapPortalsMoveThePlayerAndLandingPlaysTheParticle(int seed)
    {
        // The seed changes the random layout; both seeds must pass the same checks.
        G.Launch(seed);
        G.Click("play");
        G.Until("world1x1");
        // A touch on the left half steers left across the left edge, one on the right half back.
        Assert.True(G.Hold(() => G.Count("particles played: TeleportParticle") == 1, 60, 100f));
        Assert.Equal(4.75f, G.PlayerAt.x, 3);
        // A touch at x 1200 steers right and wraps back across the right edge to x -4.75 within 30
        // frames.
        Assert.True(G.Hold(() => G.Count("particles played: TeleportParticle") == 2, 30, 1200f));
        Assert.Equal(-4.75f, G.PlayerAt.x, 3);
        Assert.Equal(2, G.Count("sound played: teleporting"));
        // JoystickButton3 of joystick 1 moves right by playerHorizontalSpeed each frame: ten
        // frames from -4.75 end at -4.75 plus ten times that speed.
        G.Frames(10, KeyCode.Joystick1Button3);
        Assert.Equal(-4.75f + 10 * LevelProperties.playerHorizontalSpeed, G.PlayerAt.x, 3);
        Assert.Empty(G.Events("game-over"));
        // No landing particle has played yet on this level; it is checked on the purchases track
        // below.
        Assert.Equal(0, G.Count("LandingParticle"));

        // The purchases track runs down and up ramps and chains portals: each one's exit lane is
        // where the next one starts.
        G.Frames(1, KeyCode.Escape);
        G.Until("Menu");
        // The unlock-all button opens the Purchases scene, whose track this part uses.
        G.Click("unlock-all");
        G.Until("Purchases");
        // The first spawn particle marks an arrival at a portal exit, and the nearest
        // PortalDestination must then match the player's position exactly.
        Assert.True(G.Hold(() => G.Count("particles played: SpawnParticle") == 1, 900, null));
        Vector3 destination = Host.Objects().Where(go => go.name == "PortalDestination")
            .Select(go => go.transform.position).OrderBy(p => (p - G.PlayerAt).sqrMagnitude).First();
        Assert.Equal(destination, G.PlayerAt);
        // (x + 4) % 2 being 0 puts x on a lane centre: for x 2, (2 + 4) % 2 is 0.
        Assert.Equal(0, (G.PlayerAt.x + 4) % 2, 3);
        // The teleport sound must come from this scene, not from the edge wraps logged earlier.
        Assert.True(G.TimeOf("sound played: teleporting") > G.TimeOf("scene loaded: Purchases"));
        // Three spawn particles mean the chained portals carried the player twice more without a
        // game-over.
        Assert.True(G.Hold(() => G.Count("particles played: SpawnParticle") == 3, 1200, null));
        Assert.Empty(G.Events("game-over"));
        Assert.True(G.TimeOf("particles played: LandingParticle") > G.TimeOf("scene loaded: Purchases"));
        G.NoExceptions();
    }

    [Fact]
    public void WinningWorld1Level4CompletesTheWorldAndSavedProgressIsResumed()
    {
        // Three completed levels in world 1 make play open level 4.
        G.Launch(1, ("last-completed-level-world-1", 3));
        Assert.Equal("World 1 75%", G.World());
        G.Click("play");
        G.Until("world1x4");
        // The world-complete text, not a scene change, ends the drive.
        G.Drive(() => G.Texts().Contains("World 1 complete"));
        Assert.Equal(new[] { "world-number=1" }, G.Events("world-completed"));
        // The back button is not clickable at first; after 110 more frames it is.
        Assert.False(G.CanClick("back"));
        G.Frames(110);
        G.Click("back");
        G.Until("Menu");
        Assert.Equal("World 1 100%", G.World());
        G.NoExceptions();

        G.Restart();
        // Completion is read back from the preferences file after a restart, and with all four
        // levels done play opens world1x4 again.
        Assert.Equal("World 1 100%", G.World());
        G.Click("play");
        G.Until("world1x4");
    }

    [Fact]
    public void EscapeReturnsToTheMenuFromALevelCreditsAndPurchases()
    {
        G.Launch();
        G.Click("play");
        G.Until("world1x1");
        // One frame with Escape held is enough to leave each of the three scenes.
        G.Frames(1, KeyCode.Escape);
        G.Until("Menu");
        G.Click("credits");
        G.Until("Credits");
        G.Frames(1, KeyCode.Escape);
        G.Until("Menu");
        G.Click("unlock-all");
        G.Until("Purchases");
        G.Frames(1, KeyCode.Escape);
        G.Until("Menu");
        G.NoExceptions();
    }

    [Fact]
    public void CreditsOpensTheCompanyAndDeveloperPagesAndGoesBack()
    {
        G.Launch();
        // JoystickButton2 held for eight frames opens Credits from the menu.
        G.Frames(8, KeyCode.JoystickButton2);
        G.Until("Credits");
        Assert.Single(G.Events("credits-screen"));
        G.Click("company");
        G.Click("developer");
        // Each page opens once, one per click.
        Assert.Equal(1, G.Count("url opened: http://www.studio.example/"));
        Assert.Equal(1, G.Count("url opened: https://uk.linkedin.com/in/developer-profile"));
        G.Click("back");
        G.Until("Menu");
        G.NoExceptions();
    }

    [Fact]
    public void PurchasesWithBillingAnsweringUnpaidKeepWorldsLocked()
    {
        G.Launch();
        // JoystickButton1 held for eight frames opens Purchases from the menu.
        G.Frames(8, KeyCode.JoystickButton1);
        G.Until("Purchases");
        Assert.Single(G.Events("purchase-screen"));
        // On the first visit the price text is still empty; the second visit below shows $1.99.
        Assert.True(string.IsNullOrEmpty(G.Find<PurchasesController>().priceButton.text));
        G.Click("buy");
        // With billing answering not paid, the scene stays for 60 frames and no purchase event is
        // logged.
        Assert.Equal(1, G.Count("billing: buy noadsunlockall -> not paid"));
        G.Frames(60);
        Assert.Equal("Purchases", Host.SceneName);
        Assert.Empty(G.Events("purchase"));
        G.Click("restore");
        G.Click("back");
        G.Until("Menu");
        // Nothing was unlocked: unlock-all is still offered and world 3 still asks for an ad.
        Assert.True(G.CanClick("unlock-all"));
        G.Click("next");
        G.Click("next");
        Assert.True(G.CanClick("unlock-ad"));

        G.Click("unlock-all");
        G.Until("Purchases");
        Assert.Equal("$1.99", G.Find<PurchasesController>().priceButton.text);
        G.NoExceptions();
    }

    [Fact]
    public void ALockedWorldAsksForAnAdAndShowsItsFailure()
    {
        G.Launch();
        G.Click("next");
        G.Click("next");
        // Return on locked world 3 asks for an ad, but the show is not logged in these eight
        // frames, only within the 62 after them.
        G.Frames(8, KeyCode.Return);
        Assert.Equal(0, G.Count("ads: show"));
        G.Frames(62);
        Assert.Equal(1, G.Count("ads: show default -> Failed"));
        Assert.Equal(new[] { "world-number=3" }, G.Events("ad-failed"));
        // After the failure, next can no longer be clicked.
        Assert.False(G.CanClick("next"));
        G.Frames(1);
        Assert.Contains(G.Texts(), t => t.StartsWith("the ad failed to load"));
        // As with other messages, back is not clickable until 110 frames have passed.
        Assert.False(G.CanClick("back"));
        G.Frames(110);
        G.Click("back");
        // Back reloads the menu, its second load since launch, still on world 3.
        G.Loaded("Menu", 2);
        Assert.Equal("World 3 0%", G.World());
        // The unlock-ad button retries the ad, which fails again, so no unlock key is saved for
        // world 3.
        G.Click("unlock-ad");
        Assert.Equal(2, G.Count("ads: show default -> Failed"));
        Assert.Equal(0, PlayerPrefs.GetInt("unlocked-world-3"));
        G.NoExceptions();
    }
}
