/*
 * Runs the rating prompt screen. Start hides the buttons and records in PlayerPrefs that the
 * prompt was shown, and Update reveals the buttons once 1.8 seconds have passed. Both handlers
 * clear showRateAppScreen and return to the menu, and the rate handler opens a URL first.
 */
using UnityEngine;

public class RateApp : MonoBehaviour 
{
	public GameObject[] buttons;

	private float				startTime;
	private SceneLoader			sceneLoader;

	void Start () 
	{
		HideButtons();
		startTime = Time.time;
		PlayerPrefs.SetInt(GameController.PLAYER_PREF_RATE_APP_ALREADY_SHOWN, 1);
		sceneLoader = GameObject.FindWithTag("SceneLoader").GetComponent<SceneLoader>();
	}
	
	void Update () 
	{
		if (Time.time - startTime > 1.8f) 
		{
			ShowButtons();
		}
	}

	public void rateApp() 
	{
		GlobalProperties.showRateAppScreen = false;
		Application.OpenURL ("market://details?id=com.priratec.polygonrun2");
		backToMenu();
	}

	public void backToMenu() 
	{
		GlobalProperties.showRateAppScreen = false;
		sceneLoader.LoadMenu ();
	}

	void ShowButtons() 
	{
		foreach (GameObject g in buttons) 
		{
			g.SetActive(true);
		}
	}
	void HideButtons() 
	{
		foreach (GameObject g in buttons) 
		{
			g.SetActive(false);
		}
	}
}
