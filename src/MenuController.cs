/*
 * Drives the world-selection menu. It keeps the 1-based selected world in
 * GlobalProperties.selectedWorldNumber and steps it with on-screen buttons or polled keyboard and
 * joystick input. After each change it redraws the labels, the arrow alpha, a completion
 * percentage, and either the play or the unlock button. Start restores the selection from
 * PlayerPrefs, finds its collaborators by tag and loads the mute icons, and the later methods rely
 * on those lookups having run. Playing an unlocked world records it in PlayerPrefs and hands it to
 * GameController, while a locked world triggers a video ad instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {
	// World text fields
	public GameObject[] worldsLabels;
	public GameObject message;
	public RawImage musicMuteButton;
	public RawImage audioMuteButton;
	public GameObject unlockAddButton;
	public GameObject unlockAllButton;
	public GameObject playButton;
	public GameObject worldPreviousButton;
	public GameObject worldNextButton;

	const string PLAYER_PREFS_LAST_WORLD_PLAYED_KEY = "last-world-played";
	/// <summary>
	/// Prefix for a per-world value, so world 3 is stored under "unlocked-world-3".
	/// </summary>
	const string PLAYER_PREFS_UNLOCKED_WORLD_KEY = "unlocked-world-";

	/// <summary>
	/// Alpha for an arrow button with no further world in its direction; full opacity when there is
	/// one.
	/// </summary>
	const float WORLDS_ALPHA_INACTIVE = 0.3f;
	const float WORLDS_ALPHA_ACTIVE = 1f;
	private GameObject menu;
	private GameController gameController;
	private AudioController audioController;
	private SceneLoader sceneLoader;
	private UnityAdsIntegration unityAdsIntegration;

	private Texture musicActiveTexture;
	private Texture musicMutedTexture;
	private Texture audioActiveTexture;
	private Texture audioMutedTexture;

	/// <summary>
	/// Time of the last input poll that passed the throttle in HandleControllers, seeded in Start.
	/// </summary>
	private float lastKeyPressedTime;

	/// <summary>
	/// Whether the music button was down at the last poll, so a held press toggles music once.
	/// </summary>
	private bool musicButtonHeld;

	// Use this for initialization
	void Start () {
		lastKeyPressedTime = Time.time;
		// Runs first because the coroutine started at the end of Start reads selectedWorldNumber
		// to pick the label and percentage.
		SetSelectedWorld();

		// These tag lookups fill the collaborators that the button handlers, Update and
		// UpdateMenuWithSelectedWorld call into.
		menu = GameObject.FindWithTag("Menu");
		audioController = GameObject.FindWithTag("AudioController").GetComponent<AudioController>();
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		sceneLoader = GameObject.FindWithTag("SceneLoader").GetComponent<SceneLoader>();
		unityAdsIntegration = GameObject.FindWithTag("UnityAdsIntegration").GetComponent<UnityAdsIntegration>();

		musicActiveTexture = Resources.Load("Audio/music-icon") as Texture;
		musicMutedTexture = Resources.Load("Audio/music-mute-icon") as Texture;
		audioActiveTexture = Resources.Load("Audio/sound-icon") as Texture;
		audioMutedTexture = Resources.Load("Audio/sound-mute-icon") as Texture;

		// Icons are only swapped here when both mute buttons are assigned, and the textures above
		// must already be loaded.
		if (musicMuteButton && audioMuteButton)
		{
			UpdateButtonMuteImages();
		}

		StartCoroutine(UpdateMenuWithSelectedWorldCoroutine());
	}

	void Update()
	{
		HandleControllers();		
	}

	public void PlaySelectedWorld()
	{
		// A locked world is not started; the ad coroutine runs instead and the menu stays up.
		if (!GlobalProperties.unlockAll && IsWorldRequirePurchase(GlobalProperties.selectedWorldNumber))
		{
			StartCoroutine(ShowAdAsync());
			return;
		}

		// Stored before starting, so SetSelectedWorld restores this world the next time no
		// selection is set.
		PlayerPrefs.SetInt(PLAYER_PREFS_LAST_WORLD_PLAYED_KEY, GlobalProperties.selectedWorldNumber);
		Destroy(GameObject.FindWithTag("Menu"));
		// The title comes from the world's label text, so the name shown in the menu is the one
		// passed to the game.
		string levelTitle = GetSelectedWorldName();
		gameController.StartWorld(GlobalProperties.selectedWorldNumber, levelTitle);
	}

	public IEnumerator ShowAdAsync()
	{
		// Waits one second before and after asking UnityAdsIntegration for the ad; the world was
		// handed to it earlier through SetWorldToUnlock.
		yield return new WaitForSeconds(1);
		unityAdsIntegration.ShowVideoAd();
		yield return new WaitForSeconds(1);
	}

	public void WorldNext()
	{
		// Stops at worldsLabels.Length, the last world. The click plays only when the selection
		// moved, but the menu is redrawn either way.
		if (GlobalProperties.selectedWorldNumber < worldsLabels.Length)
		{
			GlobalProperties.selectedWorldNumber++;			
			audioController.PlayMenuClick();
		}
		UpdateMenuWithSelectedWorld();
	}

	public void WorldPrevious()
	{
		if (GlobalProperties.selectedWorldNumber > 1)
		{
			GlobalProperties.selectedWorldNumber--;
			audioController.PlayMenuClick();
		}
		UpdateMenuWithSelectedWorld();
	}

	public void ToggleMusic()
	{
		audioController.ToggleMusic();
		UpdateButtonMuteImages();
	}

	public void ToggleAudio()
	{
		audioController.ToggleAudio();
		UpdateButtonMuteImages();
	}

    private string GetSelectedWorldName()
    {
        // World numbers are 1-based, so world 1 reads element 0.
        return worldsLabels[GlobalProperties.selectedWorldNumber - 1].GetComponent<Text>().text;
    }

	private IEnumerator UpdateMenuWithSelectedWorldCoroutine()
	{
		UpdateMenuWithSelectedWorld();

		if (GlobalProperties.unlockAll)
		{
			unlockAllButton.SetActive(false);
		}
    
		yield return new WaitForSeconds(0.1f);
	}

	public void UpdateMenuWithSelectedWorld()
	{
	    // Arrows dim at the ends of the range: previous at world 1, next at worldsLabels.Length.
	    if (GlobalProperties.selectedWorldNumber == 1)
	    {
	    	ChangeButtonAlpha(worldPreviousButton, WORLDS_ALPHA_INACTIVE);
	    }
	    else{
	    	ChangeButtonAlpha(worldPreviousButton, WORLDS_ALPHA_ACTIVE);
	    }

	    if (GlobalProperties.selectedWorldNumber < worldsLabels.Length)
	    {
	    	ChangeButtonAlpha(worldNextButton, WORLDS_ALPHA_ACTIVE);
	    }
	    else{
	    	ChangeButtonAlpha(worldNextButton, WORLDS_ALPHA_INACTIVE);
	    }

	    for (int i = 0; i < worldsLabels.Length; i++)
	    {
	    	// Exactly one label stays active: the one at selectedWorldNumber - 1.
	    	worldsLabels[i].SetActive(i == GlobalProperties.selectedWorldNumber - 1);
	    }

    	int lastLevelWon = gameController.GetWorldLastWonLevel(GlobalProperties.selectedWorldNumber);
		int numberOfLevels = gameController.CountLevels(GlobalProperties.selectedWorldNumber);
		
    	Text textObject = message.GetComponent<Text>();
    	// With 2 of 3 levels won, 2 * 100 / 3 = 66.67 is shown as 67%. The 100f keeps the division
    	// in floating point.
    	textObject.text = Mathf.RoundToInt(lastLevelWon * 100f / numberOfLevels) + "%";

	    if (IsWorldRequirePurchase(GlobalProperties.selectedWorldNumber))
	    {
			ShowUnlockAdButton();
			unityAdsIntegration.SetWorldToUnlock(GlobalProperties.selectedWorldNumber);
	    }
	    else
	    {
	    	ShowPlayButton();
	    }
	}

	void ChangeButtonAlpha(GameObject obj, float alpha)
	{
	    // Color is a struct, so it is copied, only its alpha is changed, and it is written back.
	    RawImage buttonImage = obj.GetComponent<RawImage>();
	    Color btnColor = buttonImage.color;
	    btnColor.a = alpha;
	    buttonImage.color = btnColor;
	}

	private bool IsWorldRequirePurchase(int worldNumber)
	{
		// Checks run in this order: the global unlock, then a stored per-world value of 765, then
		// the world number.
		if (GlobalProperties.unlockAll)
		{
			return false;
		}
		// check if the world has been purchased
		if (PlayerPrefs.GetInt(PLAYER_PREFS_UNLOCKED_WORLD_KEY + worldNumber) == 765)
		{
			return false;
		}
		//world 3 onward, as the first two is free.
		return worldNumber >= 3;
	}

	/// <summary>
	/// Polls at most once every 0.13 s, so a held key or stick steps through worlds at a fixed
	/// rate, while the music button toggles once per press. Only the first matching branch runs
	/// per poll, so direction takes priority over confirm.
	/// </summary>
	void HandleControllers()
	{
		// lastKeyPressedTime is refreshed on every poll that gets past this check, even when
		// nothing is pressed, so the gap is measured between polls rather than between presses.
		if (Time.time - lastKeyPressedTime < 0.13f)
		{
			return;
		}
		lastKeyPressedTime = Time.time;
		// Unsmoothed axes; any negative or positive value counts as one step.
		float horizontalKey = Input.GetAxisRaw("Horizontal");
		float verticalKey = Input.GetAxisRaw("Vertical");
		if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.DownArrow) || horizontalKey < 0 || verticalKey < 0)
		{
			WorldPrevious();	
		}
		else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.UpArrow) || horizontalKey > 0 || verticalKey > 0)
		{
			WorldNext();	
		}
		else if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.Space) 
			|| Input.GetKey(KeyCode.JoystickButton0) 
			|| Input.GetKey(KeyCode.JoystickButton4)|| Input.GetKey(KeyCode.JoystickButton5)
			|| Input.GetKey(KeyCode.JoystickButton6)|| Input.GetKey(KeyCode.JoystickButton7)|| Input.GetKey(KeyCode.JoystickButton8)
			|| Input.GetKey(KeyCode.JoystickButton9)|| Input.GetKey(KeyCode.JoystickButton10)|| Input.GetKey(KeyCode.JoystickButton11)
			|| Input.GetKey(KeyCode.JoystickButton12)|| Input.GetKey(KeyCode.JoystickButton13)|| Input.GetKey(KeyCode.JoystickButton14)
			|| Input.GetKey(KeyCode.JoystickButton15)|| Input.GetKey(KeyCode.JoystickButton16)|| Input.GetKey(KeyCode.JoystickButton17)
			|| Input.GetKey(KeyCode.JoystickButton18)|| Input.GetKey(KeyCode.JoystickButton19))
		{
			PlaySelectedWorld();
		}
		else if (Input.GetKey(KeyCode.JoystickButton3))
		{
			// Toggles only on the first poll that finds the button down.
			if (!musicButtonHeld)
			{
				ToggleMusic();
			}
		}
		else if (Input.GetKey(KeyCode.JoystickButton2))
		{
			sceneLoader.LoadCreditsScene();
		}
		else if (Input.GetKey(KeyCode.JoystickButton1))
		{
			sceneLoader.LoadPurchaseScene();
		}
		// Updated after the branches on every throttled poll. If a direction or confirm key is
		// held when button 3 is first pressed, the press is marked held without toggling.
		musicButtonHeld = Input.GetKey(KeyCode.JoystickButton3);
	}

	private void UpdateButtonMuteImages()
	{
		// Icons follow the current AudioController state, so they stay correct however that state
		// was changed.
		if (audioController.IsMusicActive())
		{
			musicMuteButton.texture = musicActiveTexture;
		}
		else
		{
			musicMuteButton.texture = musicMutedTexture;
		}

		if (audioController.IsAudioActive())
		{
			audioMuteButton.texture = audioActiveTexture;
		}
		else
		{
			audioMuteButton.texture = audioMutedTexture;
		}
	}

	void ShowUnlockAdButton()
	{
		unlockAddButton.SetActive(true);
		playButton.SetActive(false);
	}

	void ShowPlayButton()
	{
		unlockAddButton.SetActive(false);
		playButton.SetActive(true);
	}

	public void Hide()
	{
		// Deactivates the object found by tag in Start, so Hide depends on Start having run.
		menu.SetActive(false);
	}

	void SetSelectedWorld()
	{
		// Zero means no selection yet, and a selection already held in GlobalProperties is kept.
		// PlayerPrefs.GetInt gives 0 for a missing key, so a first run falls back to world 1.
		if (GlobalProperties.selectedWorldNumber == 0)
		{
			GlobalProperties.selectedWorldNumber = PlayerPrefs.GetInt(PLAYER_PREFS_LAST_WORLD_PLAYED_KEY);
			if (GlobalProperties.selectedWorldNumber == 0)
			{
				GlobalProperties.selectedWorldNumber = 1;
			}
		}
	}

}
