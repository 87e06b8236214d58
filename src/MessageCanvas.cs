/*
 * Shows a text overlay from a prefab loaded from Resources. The static Display methods store the
 * text and duration in static fields and instantiate the prefab. The new instance's Start copies
 * the text into its Text component, hides the buttons and starts a timed self-destroy. Start reads
 * whatever was stored last, so the values must be set before the prefab is instantiated.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MessageCanvas : MonoBehaviour {

	public GameObject[] buttons;
	public Text textObj;
	static string message;
	static float messageDuration;
	float startTime;

	void Start () {
		HideButtons(); //only shows up after 1.8 seconds
		startTime = Time.time;
		textObj.text = message;
		StartCoroutine (DestroyThis());
	}

	void Update () {
		// Buttons are activated on every frame after 1.8 seconds.
		if (Time.time - startTime > 1.8f) {
			ShowButtons();
		}
	}

	public static void DisplayMessage(string message, float duration) {
		MessageCanvas.message = message;
		messageDuration = duration;
		Instantiate(Resources.Load("MessageCanvas"));
	}

	public static void DisplayRedMessage(string message, float duration) {
		MessageCanvas.message = message;
		messageDuration = duration;
		Instantiate(Resources.Load("MessageRedCanvas"));
	}

	public static void DisplayMessageWithBackButton(string message) {
		MessageCanvas.message = message;
		// 1000000000 seconds means the timer never ends the message in practice. It goes when the
		// scene changes or the object is destroyed.
		messageDuration = 1000000000;
		Instantiate(Resources.Load("MessageCanvasWithBackButton"));
	}

	public static void DisplayRedMessageWithBackButton(string message) {
		MessageCanvas.message = message;
		messageDuration = 1000000000;
		Instantiate(Resources.Load("MessageRedCanvasWithBackButton"));
	}

	IEnumerator DestroyThis(){
		yield return new WaitForSeconds(messageDuration);
		Destroy(gameObject);
	}

	void ShowButtons() {
		if (buttons == null) {
			return;
		}

		foreach (GameObject button in buttons) {
			button.SetActive(true);
		}
	}

	void HideButtons() {
		if (buttons == null) {
			return;
		}

		foreach (GameObject button in buttons) {
			button.SetActive(false);
		}
	}

}
