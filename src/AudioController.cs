/*
 * Plays background music and four sound effects from one object kept alive across scenes, with
 * separate mute flags for music and effects stored in PlayerPrefs. Awake keeps the first instance
 * and removes later copies, Start loads the effect clips into fixed AudioSource slots, and every
 * play call checks the matching mute flag first.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

public class AudioController : MonoBehaviour {

	private const string PLAYER_PREFS_MUSIC_MUTED = "music-muted";
	private const string PLAYER_PREFS_AUDIO_EFFECTS_MUTED = "audio-effects-muted";

	/// <summary>
	/// Holds the surviving instance, so a copy found in a later scene is destroyed in Awake and
	/// never reaches Start.
	/// </summary>
	private static UnityEngine.Object instance;
	AudioSource[] audioSources;
	string currentMusicName;

	void Awake() {
		if (instance) {
			DestroyImmediate(gameObject); 
			return;
		}
		DontDestroyOnLoad(gameObject); 
		instance = this;
	}

	void Start () {
		// Needs at least five AudioSource components on this object: slot 0 is music, and slots 1
		// to 4 are click, explosion, success and teleport.
		audioSources = GetComponents<AudioSource>();
		audioSources[1].clip = Resources.Load ("Audio/menu-click") as AudioClip;
		audioSources[2].clip = Resources.Load ("Audio/explosion-player") as AudioClip;
		audioSources[3].clip = Resources.Load ("Audio/success") as AudioClip;
		audioSources[4].clip = Resources.Load ("Audio/teleporting") as AudioClip;
		audioSources[4].volume = 0.7f;
	}

	public void ReloadMusicIfChanged() {
		// Compares track names so that scenes sharing a track keep it playing instead of
		// restarting it.
		if (currentMusicName != LevelProperties.currentMusicName) {
			currentMusicName = LevelProperties.currentMusicName;
			audioSources[0].clip = Resources.Load("Audio/" + LevelProperties.currentMusicName) as AudioClip;
			audioSources[0].volume = LevelProperties.currentMusicVolume;
			PlayMusic();
		}
	}

	public void PlayMusic() {
		// GetInt returns 0 for a missing key, so music starts unmuted when nothing has been saved
		// yet.
		if (PlayerPrefs.GetInt(PLAYER_PREFS_MUSIC_MUTED) == 0) {
			audioSources[0].Play();
		}
	}

	public void PauseMusic() {
		audioSources[0].Pause();
	}

	public void PlayMenuClick() {
		PlayAudio(audioSources[1]);
	}

	public void PlayExplosionPlayer() {
		PlayAudio(audioSources[2]);
	}

	public void PlaySuccess() {
		PlayAudio(audioSources[3]);
	}

	public void PlayTeleporting() {
		PlayAudio(audioSources[4]);
	}

	public void ToggleMusic() {
		PlayMenuClick();
		if (PlayerPrefs.GetInt(PLAYER_PREFS_MUSIC_MUTED) == 0) {
			PlayerPrefs.SetInt(PLAYER_PREFS_MUSIC_MUTED, 1);
			PauseMusic();

			// Send event to Analytics
			UnityAnalytics.CustomEvent(PLAYER_PREFS_MUSIC_MUTED, new Dictionary<string, object>{
				{ "world-number", GlobalProperties.currentWorldNumber }
			});
		} else {
			PlayerPrefs.SetInt(PLAYER_PREFS_MUSIC_MUTED, 0);
			PlayMusic();
		}
	}

	public void ToggleAudio() {
		if (PlayerPrefs.GetInt(PLAYER_PREFS_AUDIO_EFFECTS_MUTED) == 0) {
			PlayerPrefs.SetInt(PLAYER_PREFS_AUDIO_EFFECTS_MUTED, 1);
		} else {
			PlayerPrefs.SetInt(PLAYER_PREFS_AUDIO_EFFECTS_MUTED, 0);
			// The click plays only after unmuting, which gives audible feedback that effects are
			// back on.
			PlayMenuClick();
		}
	}

	public bool IsMusicActive() {
		return PlayerPrefs.GetInt(PLAYER_PREFS_MUSIC_MUTED) == 0;
	}

	public bool IsAudioActive() {
		return PlayerPrefs.GetInt(PLAYER_PREFS_AUDIO_EFFECTS_MUTED) == 0;
	}

	void PlayAudio (AudioSource audioSource) {
		if (PlayerPrefs.GetInt(PLAYER_PREFS_AUDIO_EFFECTS_MUTED) == 0) {
			audioSource.Play();
		}
	}

}
