/*
 * Loads the scene named in sceneName once more than 0.1 seconds have passed since Start.
 */
using UnityEngine;

public class AutoLoadScene : MonoBehaviour {

	public string sceneName;
	float startTime;
	float waitTime = 0.1f;

	void Start () {
		startTime = Time.time;
	}
	
	void Update () {
		if (Time.time - startTime > waitTime) {
			Application.LoadLevel(sceneName);
		}
	}
}
