using UnityEngine;

public class ApplicationConfiguration : MonoBehaviour {

	/// <summary>
	/// 60 fps target and screen sleep disabled so the game runs the same on every platform.
	/// </summary>
	void Awake () {

		//Set graphical prefs to get the same behaviour on all supported platforms
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}
	
}
