/*
 * Static state shared across scenes: the current world, level and scene name, and flags for
 * unlocks, ads and the rate-app screen.
 */
using UnityEngine;

public class GlobalProperties : MonoBehaviour {

	public static  int currentLevelNumber;
	public static int currentWorldNumber;
	public static string currentWorldName;
	public static int selectedWorldNumber;
	public static string currentSceneName = "Menu"; //aways starts from the menu

	public static  bool unlockAll;
	public static string unlockAllPrice;
	public static bool isAdShowing;
	public static bool showRateAppScreen;
}
