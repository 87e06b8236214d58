/*
 * Static tuning values for the current level. Level scripts such as RateAppTrack overwrite them in
 * Awake, and other scripts read them, for example viewDistance for culling, endOfTrackZ for
 * victory and currentMusicName for music. Being static, they carry over between scenes, so each
 * level must set every value it relies on.
 */
using UnityEngine;

public class LevelProperties : MonoBehaviour {

	public static float playerForwardSpeed = 0.1f;
	public static float playerHorizontalSpeed = 0.1f;
	//gravity constant (specific to this game, not a real physics value that is used by the engine)
	public static float gravity = 0.2f; 
	public static float playerSpeedIncreaseRate = 1.0f;
	/// <summary>
	/// Victory is reached at this z plus 30% of trackStartLengthEmpty.
	/// </summary>
	public static float endOfTrackZ = 100f;
	public static int difficultyDecrease = 4;
	public static bool difficultyIncludeLateralTeleport = false;
	public static float trackStartLengthEmpty = 20f;
	/// <summary>
	/// Track parts stay active from 20 beyond this distance behind the player to this distance
	/// ahead.
	/// </summary>
	public static float viewDistance = 35f;
	public static float globalFadeOutDistance = 17f;
	public static float globalFadeOutSpeed = 0.013f;
	public static int colorChangeSeconds = 8;
	public static string currentMusicName = "music1";
	public static float currentMusicVolume = 1f;
	public static int cameraLookAtType;
	public static float cameraCenterXDamping = 0;
	public static float cameraCenterYDamping = 3.0f;
	public static float cameraCenterZDamping = 5.0f;
	public static float cameraCenterZDistanceAheadOfPlayer;
	public static float mainCameraYDamping;
	public static float mainCameraHeightDistance;
	public static float mainCameraDistanceFromCenter;
	public static int cameraRotationType;
	public static float cameraRotationSpeedHorizontalAxis;
	public static float cameraRotationHorizontalRightMaxAngle;
	public static float cameraRotationHorizontalLeftMaxAngle;
	public static float cameraRotationSpeedVerticalAxis;
	public static float cameraRotationVerticalRightMaxAngle;
	public static float cameraRotationVerticalLeftMaxAngle;
	/// <summary>
	/// Whole seconds, paired with cameraRotationChangeMaxSeconds.
	/// </summary>
	public static int cameraRotationChangeMinSeconds;
	public static int cameraRotationChangeMaxSeconds;
	public static float fadeOutDistance;
	public static float transparencySpeed;

}
