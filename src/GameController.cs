/*
 * Runs the level flow for a play scene. Each FixedUpdate checks whether the player has passed the
 * end of the track. Victory saves progress and then either loads the next level or ends the world.
 * GameOver reloads the current scene. Current world and level live in static GlobalProperties
 * fields, and all scene changes go through SceneLoader. The levelIsOver flag makes sure only one
 * ending is handled per scene.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;
using System;

public class GameController : MonoBehaviour {

	/// <summary>
	/// The world number is appended to this key. The stored value is the highest level completed in
	/// that world, and it reads as 0 when nothing has been saved.
	/// </summary>
	public const string PLAYER_PREF_LAST_COMPLETED_LEVEL_WORLD_KEY = "last-completed-level-world-";
	public const string PLAYER_PREF_RATE_APP_ALREADY_SHOWN = "rate-app-already-shown";
	public const string PLAYER_PREF_GAME_COMPLETED = "game-completed";
	public const string PLAYER_PREF_HARDCORE_UNLOCKED_SHOWN = "hardcore-unlocked-shown";

	PlayerCharacterController playerCharacterControllerScript;
	SceneLoader sceneLoader;
	AudioController audioController;
	LookAt cameraLookAt;
	GameObject player;
	bool levelIsOver;
	bool levelWon;

	void Start() {
		player = GameObject.FindWithTag("Player");
		playerCharacterControllerScript = player.GetComponent<PlayerCharacterController>();
		sceneLoader = GameObject.FindWithTag("SceneLoader").GetComponent<SceneLoader>();
		audioController = GameObject.FindWithTag("AudioController").GetComponent<AudioController>();
		cameraLookAt = GameObject.FindWithTag("MainCamera").GetComponent<LookAt>();
		audioController.ReloadMusicIfChanged();
	}

	void FixedUpdate() {
		VictoryCheck ();
	}

	/// <summary>
	/// Resumes after the last won level. For example, if the last win was level 2, the world starts
	/// at level 3. If all 4 levels are won (4 &gt;= 4), level 4 is replayed.
	/// </summary>
	public void StartWorld(int worldNumber, string worldName) {
		ShowLoadingMessage();
		GlobalProperties.currentLevelNumber = GetWorldLastWonLevel(worldNumber);
		GlobalProperties.currentWorldName = worldName;
		GlobalProperties.currentWorldNumber = worldNumber;
		int totalLevels = CountLevels(worldNumber) ;
		if (GlobalProperties.currentLevelNumber >= totalLevels) {
			StartLevelInCurrentWorld(totalLevels);
		} else {
			StartLevelInCurrentWorld(GlobalProperties.currentLevelNumber + 1);
		}
	}

	public int GetWorldLastWonLevel(int worldNumber) {
		return PlayerPrefs.GetInt(PLAYER_PREF_LAST_COMPLETED_LEVEL_WORLD_KEY + worldNumber);
	}

	/// <summary>
	/// Every world is treated as having 4 levels, whatever number is passed in.
	/// </summary>
	public int CountLevels(int worldNumber) {
		return 4;
	}

	void VictoryCheck() {
		// For example, with endOfTrackZ 100 and trackStartLengthEmpty 20, the player must reach z
		// 106. The scene-name check stops this from firing in the menu.
		if (!levelWon && playerCharacterControllerScript.GetZ() >= LevelProperties.endOfTrackZ + (LevelProperties.trackStartLengthEmpty * 0.3f) && GlobalProperties.currentSceneName != "Menu") {
			audioController.PlaySuccess();
			levelWon = true;
			Victory();
		}
	}

	public void Victory() {
		if (!levelIsOver) {
			levelIsOver = true;
			PlayerStoppedEffect();
			SaveLevelCompleted();

			// Send event to Analytics
			UnityAnalytics.CustomEvent("level-completed", new Dictionary<string, object>{
				{ "world-number", GlobalProperties.currentWorldNumber },
				{ "level-number", GlobalProperties.currentLevelNumber }
			});

			int totalLevels = CountLevels(GlobalProperties.currentWorldNumber);
			if (GlobalProperties.currentLevelNumber < totalLevels) {
				//Next level
				ShowLoadingMessage();
				StartLevelInCurrentWorld(GlobalProperties.currentLevelNumber + 1);
			} else {
				//Complete world
				// Send event to Analytics
				UnityAnalytics.CustomEvent("world-completed", new Dictionary<string, object>{
					{ "world-number", GlobalProperties.currentWorldNumber }
				});

				// World 10, level 4 ends the game. The game-completed event is sent only the first
				// time, because the flag is set right after.
				if (GlobalProperties.currentWorldNumber == 10 && GlobalProperties.currentLevelNumber == 4) {

					if (PlayerPrefs.GetInt(PLAYER_PREF_GAME_COMPLETED) == 0) {
						UnityAnalytics.CustomEvent(PLAYER_PREF_GAME_COMPLETED, new Dictionary<string, object>{
							{ "system-time", DateTime.Now }
						});
					}
					PlayerPrefs.SetInt(PLAYER_PREF_GAME_COMPLETED, 1);
					sceneLoader.LoadEndGameScene();

				} else if (PlayerPrefs.GetInt(PLAYER_PREF_RATE_APP_ALREADY_SHOWN) != 1 && GlobalProperties.currentWorldNumber == 3 && GlobalProperties.currentLevelNumber == 4) {
					GlobalProperties.showRateAppScreen = true;
					MessageCanvas.DisplayMessageWithBackButton(GlobalProperties.currentWorldName + " complete");
				} else {
					
					MessageCanvas.DisplayMessageWithBackButton(GlobalProperties.currentWorldName + " complete");
					
				}

			}

		}
	}

	/// <summary>
	/// Only raises the stored value, so replaying an earlier level never lowers progress.
	/// </summary>
	void SaveLevelCompleted () {
		if (GlobalProperties.currentLevelNumber > GetWorldLastWonLevel(GlobalProperties.currentWorldNumber)) {
			PlayerPrefs.SetInt(PLAYER_PREF_LAST_COMPLETED_LEVEL_WORLD_KEY + GlobalProperties.currentWorldNumber, GlobalProperties.currentLevelNumber);
		}
	}

	public void GameOver() {
		if (!levelIsOver) {
			levelIsOver = true;
			PlayerStoppedEffect();
			sceneLoader.ReloadLevel();
		}
	}

	public bool IsLevelOver(){
		return levelIsOver;
	}

	private void StartLevelInCurrentWorld(int levelNumber) {
		
		GlobalProperties.currentLevelNumber = levelNumber;
		// Marked over so that no victory or game over fires during the load delay. The scene name
		// for world 2, level 3 is "world2x3".
		levelIsOver = true;
		sceneLoader.LoadLevel ("world" + GlobalProperties.currentWorldNumber + "x" + levelNumber);

		// Send event to Analytics
		UnityAnalytics.CustomEvent("start-level", new Dictionary<string, object>{
			{ "world-number", GlobalProperties.currentWorldNumber },
			{ "level-number", levelNumber }
		});
	}

	/// <summary>
	/// Rewrites the shared camera rotation settings and points the camera at the player. These
	/// values persist in LevelProperties until the next level sets them again.
	/// </summary>
	private void PlayerStoppedEffect() {

		LevelProperties.cameraRotationChangeMinSeconds = 0;
		LevelProperties.cameraRotationChangeMaxSeconds = 600000;
		LevelProperties.cameraRotationVerticalRightMaxAngle = 200f;
		LevelProperties.cameraRotationVerticalLeftMaxAngle = 160f;
		LevelProperties.cameraRotationSpeedVerticalAxis = 4f;

		cameraLookAt.ChangeTarget(player.transform);
	}

	void ShowLoadingMessage() {
		// With a duration of 1000000000 seconds, the message stays until the scene change removes
		// it.
		MessageCanvas.DisplayMessage("loading", 1000000000);
	}

}
