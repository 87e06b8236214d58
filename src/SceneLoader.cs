/*
 * Routes every scene change through one coroutine. It waits a short delay (0.2 seconds by default,
 * 1 second for a reload), records the scene in GlobalProperties.currentSceneName and then calls
 * Application.LoadLevel. Most loads play the menu click first. LoadMenu diverts once to the
 * rate-app scene when GameController has set that flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

public class SceneLoader : MonoBehaviour {

	AudioController audioController;

	void Start () {
		audioController = GameObject.FindWithTag("AudioController").GetComponent<AudioController>();
	}

	public void LoadMenu() {
		if (GlobalProperties.showRateAppScreen) {
			// The flag is cleared before loading, so only the first back-to-menu press shows the
			// rate-app scene.
			GlobalProperties.showRateAppScreen = false;
			LoadRateAppScene();
		} else {
			audioController.PlayMenuClick();
			StartCoroutine(LoadSceneAsync("Menu"));
		}
	}

	public void LoadPurchaseScene() {
		// Analytics
		UnityAnalytics.CustomEvent("purchase-screen", new Dictionary<string, object>{
			{ "world-number", GlobalProperties.selectedWorldNumber}
		});

		audioController.PlayMenuClick();
		StartCoroutine(LoadSceneAsync("Purchases"));
	}

	public void LoadCreditsScene() {
		// Analytics
		UnityAnalytics.CustomEvent("credits-screen", new Dictionary<string, object>{
			{ "world-number", GlobalProperties.currentWorldNumber },
			{ "level-number", GlobalProperties.currentLevelNumber }
		});

		audioController.PlayMenuClick();
		StartCoroutine(LoadSceneAsync("Credits"));
	}

	public void LoadRateAppScene() {
		// Analytics
		UnityAnalytics.CustomEvent("rate-app-screen", new Dictionary<string, object>{
			{ "world-number", GlobalProperties.currentWorldNumber },
			{ "level-number", GlobalProperties.currentLevelNumber }
		});
		
		audioController.PlayMenuClick();
		StartCoroutine(LoadSceneAsync("RateApp"));
	}

	public void LoadEndGameScene() {
		audioController.PlayMenuClick();
		StartCoroutine(LoadSceneAsync("GameComplete"));
	}

	public void ReloadLevel() {
		// Reloads whatever scene was last recorded, after a 1 second pause and without a click.
		StartCoroutine(LoadSceneAsync(GlobalProperties.currentSceneName, 1.0f));
	}

	public void LoadLevel(string sceneName) {
		// Recorded straight away as well as after the delay, so code reading currentSceneName
		// during the wait already sees the new level.
		GlobalProperties.currentSceneName = sceneName;
		audioController.PlayMenuClick();
		StartCoroutine(LoadSceneAsync(sceneName));
	}

	private IEnumerator LoadSceneAsync(string levelName, float wait = 0.2f) {
		yield return new WaitForSeconds(wait);
		GlobalProperties.currentSceneName = levelName;
		Application.LoadLevel(levelName);
	}
}
