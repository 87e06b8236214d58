/*
 * Kept alive across scenes as a single instance. Later copies are destroyed in Awake, so only the
 * first Start starts the analytics SDK and sends the app-start event with the local time.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using System;
using System.Collections.Generic;

public class UnityAnalyticsIntegration : MonoBehaviour {
	private static UnityEngine.Object instance;

	void Awake() {
		if (instance) {
			DestroyImmediate(gameObject); 
			return;
		}
		DontDestroyOnLoad(gameObject); 
		instance = this;
	}

	void Start () {
		UnityAnalytics.StartSDK ("YOUR_UNITY_ANALYTICS_PROJECT_ID");

		// Send event to Analytics
		UnityAnalytics.CustomEvent("app-start", new Dictionary<string, object>{
			{ "system-time", DateTime.Now }
		});
	}
}
