/*
 * Runs the unlock-all purchase screen: it shows the price, forwards buy input to the store
 * integration, and returns to the menu on Escape or once a half-second poll sees
 * GlobalProperties.unlockAll set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PurchasesController : MonoBehaviour {

	public Text priceButton;

	private SceneLoader sceneLoader;
	private SoomlaStoreIntegration soomlaStoreIntegration;

	void Start () {
		sceneLoader = GameObject.FindWithTag("SceneLoader").GetComponent<SceneLoader>();
		soomlaStoreIntegration = GameObject.FindWithTag("Soomla").GetComponent<SoomlaStoreIntegration>();
		priceButton.text = GlobalProperties.unlockAllPrice;
		StartCoroutine(CheckPurchaseCompleted());
	}

	void Update()
	{
		HandleControllers();
	}

	public void LoadMenu()
	{
		sceneLoader.LoadMenu();
	}

	public void BuyUnlockAll()
	{
		soomlaStoreIntegration.BuyUnlockAll();
	}

	private IEnumerator CheckPurchaseCompleted()
	{
		// The loop has no exit, so after unlockAll becomes true LoadMenu is requested on every
		// tick while the coroutine runs.
		while (true)
		{
			yield return new WaitForSeconds(0.5f);
			if(GlobalProperties.unlockAll)
			{
				priceButton.text = string.Empty;
				sceneLoader.LoadMenu();
			}
		}
	}

	private void HandleControllers()
	{
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKey(KeyCode.JoystickButton9))
		{
			sceneLoader.LoadMenu();
			// Returning matters because JoystickButton9 is also in the buy list below; without it
			// that button would both leave and buy.
			return;
		}
		// GetKey is true on each frame a key is held, so holding one calls BuyUnlockAll every
		// frame.
		if(Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.JoystickButton0) || Input.GetKey(KeyCode.JoystickButton1) || Input.GetKey(KeyCode.JoystickButton9) || Input.GetKey(KeyCode.JoystickButton16) || Input.GetKey(KeyCode.JoystickButton17) || Input.GetKey(KeyCode.JoystickButton18) || Input.GetKey(KeyCode.JoystickButton19))
		{
			BuyUnlockAll();
		}
	}
}
