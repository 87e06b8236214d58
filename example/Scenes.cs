// The engine's part of the scenes made in its editor: each scene's objects, tags, field values
// and button wiring, registered with the host under the names the scripts load.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Program.Start loads this scene after each Host.Reset.
    /// </summary>
    public const string FirstScene = "Splash";

    public static void RegisterAll()
    {
        Host.RegisterScene("Splash", () =>
        {
            Common();
            new GameObject("ApplicationConfiguration").AddComponent<ApplicationConfiguration>();
            // The splash moves on by itself to the Menu scene.
            new GameObject("AutoLoadScene").AddComponent<AutoLoadScene>().sceneName = "Menu";
        });
        Host.RegisterScene("Menu", Menu);
        Host.RegisterScene("Credits", () =>
        {
            Common();
            new GameObject("Track").AddComponent<CreditsTrack>();
            CreditsController credits = new GameObject("CreditsController").AddComponent<CreditsController>();
            Transform canvas = new GameObject("CreditsCanvas").transform;
            // The handlers are bound to the component instances created by this build, so each
            // scene load wires its own fresh objects.
            ButtonObject(canvas, "company", credits.OpenCompanyPage);
            ButtonObject(canvas, "developer", credits.OpenDeveloperPage);
            ButtonObject(canvas, "back", credits.BackToMenu);
        });
        Host.RegisterScene("Purchases", () =>
        {
            Common();
            new GameObject("Track").AddComponent<PurchasesTrack>();
            PurchasesController purchases = new GameObject("PurchasesController").AddComponent<PurchasesController>();
            Transform canvas = new GameObject("PurchasesCanvas").transform;
            GameObject buy = ButtonObject(canvas, "buy", purchases.BuyUnlockAll);
            // The price label is a child of the buy button and starts out empty.
            purchases.priceButton = TextObject(buy.transform, "price", "");
            ButtonObject(canvas, "back", purchases.LoadMenu);
            // The store object is looked up when the button is pressed; Common creates one tagged
            // "Soomla" in every scene.
            ButtonObject(canvas, "restore", () => GameObject.FindWithTag("Soomla").GetComponent<SoomlaStoreIntegration>().RestorePurchases());
        });
        Host.RegisterScene("RateApp", () =>
        {
            Common();
            new GameObject("Track").AddComponent<RateAppTrack>();
            RateApp rateApp = new GameObject("RateApp").AddComponent<RateApp>();
            // Both buttons are children of the RateApp object itself, and they are also handed to
            // it as its buttons array.
            rateApp.buttons = new GameObject[]
            {
                ButtonObject(rateApp.transform, "rate", rateApp.rateApp),
                ButtonObject(rateApp.transform, "back", rateApp.backToMenu)
            };
        });
        Host.RegisterScene("GameComplete", () =>
        {
            Common();
            new GameObject("Track").AddComponent<GameCompleteTrack>();
        });
        for (int world = 1; world <= 10; world++)
        {
            for (int level = 1; level <= 4; level++)
            {
                // Worlds 6 to 10 are the harder runs of worlds 1 to 5.
                Type builder = typeof(TrackBuilder).Assembly.GetType("TrackBuilder" + ((world - 1) % 5 + 1) + "x" + level);
                int difficulty = world > 5 ? 1 : 0;
                // builder and difficulty are declared inside the loop, so each lambda captures its
                // own pair: world 7, level 3 registers world7x3, which adds TrackBuilder2x3 with
                // difficulty 1.
                Host.RegisterScene("world" + world + "x" + level, () =>
                {
                    // Common comes first, before the track object, in every scene.
                    Common();
                    ((TrackBuilder)new GameObject("Track").AddComponent(builder)).difficulty = difficulty;
                });
            }
        }
    }

    static void Menu()
    {
        Common();
        new GameObject("Track").AddComponent<MenuEmptyTrack>();

        GameObject canvas = new GameObject("MenuCanvas") { tag = "Menu" };
        MenuController menu = new GameObject("MenuController") { tag = "MenuController" }.AddComponent<MenuController>();
        menu.transform.parent = canvas.transform;
        // One label per world: the objects are named "World 1" to "World 10" and show the same
        // text.
        menu.worldsLabels = new GameObject[10];
        for (int i = 0; i < menu.worldsLabels.Length; i++)
        {
            menu.worldsLabels[i] = TextObject(canvas.transform, "World " + (i + 1), "World " + (i + 1)).gameObject;
        }
        menu.message = TextObject(canvas.transform, "Message", "").gameObject;
        menu.playButton = ButtonObject(canvas.transform, "play", menu.PlaySelectedWorld);
        GameObject adsObject = new GameObject("UnityAdsIntegration") { tag = "UnityAdsIntegration" };
        UnityAdsIntegration ads = adsObject.AddComponent<UnityAdsIntegration>();
        ads.gameId = "0000000";
        menu.unlockAddButton = ButtonObject(canvas.transform, "unlock-ad", ads.ShowVideoAd);
        // The SceneLoader is looked up only when the button is pressed; if none exists, the
        // resulting exception is caught and logged by Program.Click.
        menu.unlockAllButton = ButtonObject(canvas.transform, "unlock-all", () => SceneLoader().LoadPurchaseScene());
        menu.worldPreviousButton = ButtonObject(canvas.transform, "previous", menu.WorldPrevious);
        menu.worldNextButton = ButtonObject(canvas.transform, "next", menu.WorldNext);
        // ButtonObject always adds a RawImage, so this returns the icon image the menu switches,
        // and its texture and dim state appear in Look.
        menu.musicMuteButton = ButtonObject(canvas.transform, "music", menu.ToggleMusic).GetComponent<RawImage>();
        menu.audioMuteButton = ButtonObject(canvas.transform, "sound", menu.ToggleAudio).GetComponent<RawImage>();
        ButtonObject(canvas.transform, "credits", () => SceneLoader().LoadCreditsScene());
    }

    /// <summary>In every scene; their Awake keeps one of each across loads.</summary>
    static void Common()
    {
        // The five AudioSources are added before AudioController, so they are already on the
        // object by the time that component is added.
        GameObject audio = new GameObject("AudioController") { tag = "AudioController" };
        for (int i = 0; i < 5; i++)
        {
            audio.AddComponent<AudioSource>();
        }
        audio.AddComponent<AudioController>();
        new GameObject("UnityAnalyticsIntegration").AddComponent<UnityAnalyticsIntegration>();
        new GameObject("SoomlaStoreIntegration") { tag = "Soomla" }.AddComponent<SoomlaStoreIntegration>();
    }

    static SceneLoader SceneLoader()
    {
        // Throws if no object tagged SceneLoader exists when this is called.
        return GameObject.FindWithTag("SceneLoader").GetComponent<SceneLoader>();
    }

    /// <summary>
    /// Each button gets a RawImage, for its icon and dimming, and a Button carrying the handler
    /// that the click command calls.
    /// </summary>
    static GameObject ButtonObject(Transform parent, string name, Action onClick)
    {
        GameObject button = new GameObject(name);
        button.transform.parent = parent;
        button.AddComponent<RawImage>();
        button.AddComponent<Button>().onClick = onClick;
        return button;
    }

    static Text TextObject(Transform parent, string name, string text)
    {
        GameObject label = new GameObject(name);
        label.transform.parent = parent;
        Text component = label.AddComponent<Text>();
        component.text = text;
        return component;
    }
}
