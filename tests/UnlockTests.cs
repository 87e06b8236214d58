// The jobs behind the purchase and unlock checks, each reached by the test's own call to a
// service stand-in, and the world-completion branches.
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Each test drives the menus and levels through G, sets the ad or store results itself, and checks
/// the logged events, saved prefs and clickable buttons.
/// </summary>
public class UnlockTests
{
    [Fact]
    public void AFinishedAdUnlocksTheWorldShownAndASkippedOneNothing()
    {
        G.Launch();
        // Two "next" clicks move from world 1 to world 3, the world named in the expected events.
        G.Click("next");
        G.Click("next");
        // A skipped ad logs its event but stores 0 for world 3 and leaves the unlock button
        // offered, so the same button can be used again below.
        Advertisement.SetResultForTests(ShowResult.Skipped);
        G.Click("unlock-ad");
        Assert.Equal(new[] { "world-number=3" }, G.Events("ad-skipped"));
        Assert.Equal(0, PlayerPrefs.GetInt("unlocked-world-3"));
        Assert.True(G.CanClick("unlock-ad"));

        Advertisement.SetResultForTests(ShowResult.Finished);
        G.Click("unlock-ad");
        Assert.Equal(new[] { "world-number=3" }, G.Events("ad-watched"));
        Assert.Equal(765, PlayerPrefs.GetInt("unlocked-world-3"));
        Assert.True(G.CanClick("play"));
        Assert.False(G.CanClick("unlock-ad"));
        // World 4 is still locked and offers the ad again. "previous" then returns to the newly
        // opened world 3.
        G.Click("next");
        Assert.True(G.CanClick("unlock-ad"));
        G.Click("previous");
        G.Click("play");
        G.Until("world3x1");
        G.NoExceptions();
    }

    [Fact]
    public void APurchaseOpensEveryWorldUntilARefund()
    {
        G.Launch();
        G.Click("unlock-all");
        G.Until("Purchases");
        PurchasableVirtualItem item = StoreInfo.GetPurchasableItemWithProductId("noadsunlockall");
        // The balance is set to 1 before the purchase event is raised, so the inventory already
        // matches the purchase when the event arrives.
        StoreInventory.SetBalanceForTests("noadsunlockall", 1);
        StoreEvents.OnItemPurchased(item, "");
        Assert.Equal(new[] { "product=noadsunlockall" }, G.Events("purchase"));
        G.Until("Menu", 60);
        Assert.False(G.CanClick("unlock-all"));
        // Nine "next" clicks walk through worlds 2 to 10, and each one must be playable.
        for (int world = 2; world <= 10; world++)
        {
            G.Click("next");
            Assert.True(G.CanClick("play"), "world " + world);
        }

        // The balance drops to 0 before the refund event. Stepping back from world 10 to world 9
        // then shows it at 0% and offering the ad, which means it is locked again.
        StoreInventory.SetBalanceForTests("noadsunlockall", 0);
        StoreEvents.OnMarketRefund(item);
        G.Click("previous");
        Assert.Equal("World 9 0%", G.World());
        Assert.True(G.CanClick("unlock-ad"));
        G.NoExceptions();
    }

    [Fact]
    public void CompletingWorld3LeadsOnceToTheRateAppScreen()
    {
        G.PlayFrom(3, 3);
        G.Find<GameController>().Victory();
        G.Frames(110);
        Assert.Contains("World 3 complete", G.Texts());
        G.Click("back");
        // The flag must already be cleared when "back" is clicked, before RateApp loads, so that a
        // later completion does not show the screen again.
        Assert.False(GlobalProperties.showRateAppScreen);
        G.Until("RateApp");
        Assert.Single(G.Events("rate-app-screen"));
        // The rate button stays disabled through the first 100 frames and can be clicked after 15
        // more.
        G.Frames(100);
        Assert.False(G.CanClick("rate"));
        G.Frames(15);
        G.Click("rate");
        Assert.Equal(1, G.Count("url opened: market://details?id="));
        G.Until("Menu");

        // A completed world replays its last level; the screen is not shown again.
        G.Click("play");
        G.Until("world3x4");
        G.Find<GameController>().Victory();
        G.Frames(110);
        G.Click("back");
        G.Until("Menu");
        // One event and one load of RateApp after two completions show that the screen appeared
        // only once.
        Assert.Single(G.Events("rate-app-screen"));
        Assert.Equal(1, G.Count("scene loaded: RateApp"));
        G.NoExceptions();
    }

    [Fact]
    public void CompletingWorld10Level4EndsTheGameAndReportsItOnlyTheFirstTime()
    {
        G.PlayFrom(10, 3);
        G.Find<GameController>().Victory();
        G.Until("GameComplete");
        Assert.Single(G.Events("game-completed"));
        Assert.Equal(new[] { "world-number=10" }, G.Events("world-completed"));
        // Holding Escape for a single frame leaves the GameComplete scene.
        G.Frames(1, KeyCode.Escape);
        G.Until("Menu");

        G.Click("play");
        G.Until("world10x4");
        G.Find<GameController>().Victory();
        G.Until("GameComplete");
        // The second completion logs another world-completed event but no second game-completed
        // event.
        Assert.Single(G.Events("game-completed"));
        Assert.Equal(2, G.Events("world-completed").Count);
        G.NoExceptions();
    }

    [Fact]
    public void AWorld6LevelBuildsTheHarderRunAndShowsItsNameInRed()
    {
        G.PlayFrom(6, 0);
        TrackBuilder builder = G.Find<TrackBuilder>();
        // World 6 reuses the world 1 builder at difficulty 1, matching the world-plus-five pairing
        // in TrackTests.
        Assert.IsType<TrackBuilder1x1>(builder);
        Assert.Equal(1, builder.difficulty);
        Assert.Equal(0.23f, LevelProperties.playerForwardSpeed);
        Assert.True(LevelProperties.difficultyIncludeLateralTeleport);
        // Single fails if there is no message canvas or more than one.
        GameObject name = Host.Objects().Single(go => go.GetComponent<MessageCanvas>() != null);
        Assert.Equal("MessageRedCanvas(Clone)", name.name);
        Assert.Equal("World 6 1", name.GetComponent<MessageCanvas>().textObj.text);
        G.NoExceptions();
    }
}
