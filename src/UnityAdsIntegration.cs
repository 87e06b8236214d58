/*
 * Sets up video ads and unlocks a world when an ad is watched to the end. Start initializes the
 * ads SDK only when a game id is set, the platform is supported and the SDK is not yet
 * initialized. The menu calls SetWorldToUnlock before ShowVideoAd. HandleReward then receives the
 * result, saves the unlock and refreshes the menu on a finished ad, or hides the menu and shows a
 * message on failure.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

public class UnityAdsIntegration : MonoBehaviour {

	public string gameId;
	public bool enableTestMode;
	/// <summary>
	/// Stays 0 if SetWorldToUnlock is not called before an ad.
	/// </summary>
	int worldToUnlock;
	MenuController menuController;

	void Start () {
		menuController = GameObject.FindWithTag("MenuController").GetComponent<MenuController>();

		if (string.IsNullOrEmpty(gameId)) {
			Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
		} else if (!Advertisement.isSupported) {
			Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
		} else if (Advertisement.isInitialized) {
			Debug.Log("Unity Ads is already initialized.");
		} else {
			Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", gameId, enableTestMode ? "enabled" : "disabled"));
			Advertisement.Initialize(gameId, enableTestMode);
		}
	}

	public void SetWorldToUnlock(int worldNumber) {
		worldToUnlock = worldNumber;
	}

	public void ShowVideoAd() {

		var options = new ShowOptions();
		options.resultCallback = HandleReward;
		// A null placement asks the SDK for its default placement.
		string defaultPlacement = null;

		try {
			// Send event to Analytics
			UnityAnalytics.CustomEvent("ad-click", new Dictionary<string, object>{
				{ "world-number", worldToUnlock}
			});

			Advertisement.Show(defaultPlacement, options);
		} catch (System.Exception error) {
			Debug.LogError(error);
			menuController.Hide();
			MessageCanvas.DisplayMessageWithBackButton(error.Message);

			// Send event to Analytics
			UnityAnalytics.CustomEvent("ad-failed", new Dictionary<string, object>{
				{ "world-number", worldToUnlock}
			});
		}
	}

	private void HandleReward(ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			Debug.Log("Video completed. Unlocking world " + worldToUnlock);
			// Writes 765 under "unlocked-world-" plus the world number.
			// UpdateMenuWithSelectedWorld then refreshes the menu after the write.
			PlayerPrefs.SetInt("unlocked-world-" + worldToUnlock, 765);
			menuController.UpdateMenuWithSelectedWorld();

			// Send event to Analytics
			UnityAnalytics.CustomEvent("ad-watched", new Dictionary<string, object>{
				{ "world-number", worldToUnlock}
			});
			break;

		// A skipped ad unlocks nothing and only sends an analytics event.
		case ShowResult.Skipped:

			// Send event to Analytics
			UnityAnalytics.CustomEvent("ad-skipped", new Dictionary<string, object>{
				{ "world-number", worldToUnlock}
			});
			break;
		case ShowResult.Failed:
			menuController.Hide();
			MessageCanvas.DisplayMessageWithBackButton("the ad failed to load. Please check your internet connection and restart the game.");

			// Send event to Analytics
			UnityAnalytics.CustomEvent("ad-failed", new Dictionary<string, object>{
				{ "world-number", worldToUnlock}
			});
			break;
		}
	}


}
