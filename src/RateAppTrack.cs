/*
 * Track builder for the rate-app scene. Awake writes a full set of LevelProperties values before
 * calling the base Awake. Update sends the player back to the start past endOfTrackZ, so the run
 * loops. GenerateNext emits a random run of ground and ramps, then a portal, then a run of ramps,
 * then a second portal.
 */
using UnityEngine;

public class RateAppTrack : TrackBuilder {

	/// <summary>
	/// Carries the portal position from one GenerateNext call to the next. It is 2 on the first
	/// call.
	/// </summary>
	int currentPortalPosition = 2;

	public RateAppTrack ()
	{
	}

	public override void Awake() {

		LevelProperties.playerForwardSpeed = 0.15f;
		LevelProperties.playerHorizontalSpeed = LevelProperties.playerForwardSpeed;
		LevelProperties.gravity = 0.31f;
		LevelProperties.playerSpeedIncreaseRate = 1.0f;
		LevelProperties.endOfTrackZ = 1000f;
		LevelProperties.difficultyDecrease = 3;
		LevelProperties.difficultyIncludeLateralTeleport = true;
		LevelProperties.trackStartLengthEmpty = 28f;
		LevelProperties.viewDistance = 29f;
		LevelProperties.globalFadeOutDistance = 17f;
		LevelProperties.globalFadeOutSpeed = 0.0f;
		LevelProperties.colorChangeSeconds = 5;
		LevelProperties.currentMusicName = "music3";
		LevelProperties.currentMusicVolume = 1f;

		LevelProperties.cameraLookAtType = 0; // 1 = player, 0 = fixed center
		LevelProperties.cameraCenterXDamping = 0.15f;
		LevelProperties.cameraCenterYDamping = 1.0f;
		LevelProperties.cameraCenterZDamping = 5.0f;
		LevelProperties.cameraCenterZDistanceAheadOfPlayer = 2.0f;

		LevelProperties.mainCameraYDamping = 0.5f;
		LevelProperties.mainCameraHeightDistance = 10f;
		LevelProperties.mainCameraDistanceFromCenter = -5.5f;
		LevelProperties.cameraRotationType = 0; //0 = free rotation by time, 1 = based on player position ahead on Z

		// Free rotation values
		LevelProperties.cameraRotationSpeedHorizontalAxis = 3f;
		LevelProperties.cameraRotationHorizontalRightMaxAngle = 340f;
		LevelProperties.cameraRotationHorizontalLeftMaxAngle = 20f;

		LevelProperties.cameraRotationSpeedVerticalAxis = 2f;
		LevelProperties.cameraRotationVerticalRightMaxAngle = 330f;
		LevelProperties.cameraRotationVerticalLeftMaxAngle = 30f;

		LevelProperties.cameraRotationChangeMinSeconds = 4;
		LevelProperties.cameraRotationChangeMaxSeconds = 6;		


		LevelProperties.fadeOutDistance = 0.0f;
		LevelProperties.transparencySpeed = 0;

		// Later assignments override earlier ones. The final values are forward speed 0.15 × 1.7 =
		// 0.255, horizontal 0.15 × 1.5 = 0.225, gravity 0.31 × 1.7 = 0.527 and camera height 10 ×
		// 1.2 = 12.
		LevelProperties.playerForwardSpeed *= 1.7f;
		LevelProperties.playerHorizontalSpeed *= 1.5f;
		LevelProperties.gravity *= 1.7f;
		LevelProperties.colorChangeSeconds = 4;

		LevelProperties.mainCameraHeightDistance *= 1.2f;

		LevelProperties.cameraRotationSpeedHorizontalAxis = 5f;
		LevelProperties.cameraRotationHorizontalRightMaxAngle = 330f;
		LevelProperties.cameraRotationHorizontalLeftMaxAngle = 30f;

		LevelProperties.cameraRotationSpeedVerticalAxis = 8f;
		LevelProperties.cameraRotationVerticalRightMaxAngle = 260f;
		LevelProperties.cameraRotationVerticalLeftMaxAngle = 100f;

		LevelProperties.cameraRotationChangeMinSeconds = 8;
		LevelProperties.cameraRotationChangeMaxSeconds = 12;		


		LevelProperties.fadeOutDistance = 16f;
		LevelProperties.transparencySpeed = 0.02f;

		// Called last, so that anything the base Awake does already sees this level's values.
		base.Awake();
	}

	void Update() {
		// With endOfTrackZ at 1000, the player is moved to (0, 5, 0) on the first frame past that
		// z.
		if (player.transform.position.z > LevelProperties.endOfTrackZ) {
			player.transform.position = new Vector3(0, 5, 0);
		}
	}

	protected override void GenerateNext() {

		for(int i = 0; i < Random.Range(10, 15); i++) {
			// r is 0 to 99, giving RampDown for 86 to 99 (14%), Ramp for 71 to 85 (15%) and
			// GroundSimple for 0 to 70 (71%).
			int r = Random.Range(0, 100);
			if (r > 85) {
				GetComponent<RampDown>().Generate(1);
			} else if (r > 70) {
				GetComponent<Ramp>().GenerateFull();
			} else {
				GetComponent<GroundSimple>().Generate(5);
			}
		}

		// Integer Random.Range excludes its upper bound, so positions run 0 to 4, and
		// Random.Range(1,3) + 1 gives 2 or 3.
		int lastPortalCenterPosition = Random.Range(0,5);
		GetComponent<Portal>().Generate(currentPortalPosition, lastPortalCenterPosition, Random.Range(1,3) + 1);

		for(int i = 0; i < Random.Range(10, 20); i++) {
			// 80% RampDown and 20% full Ramp.
			if (Random.Range(0, 100) < 80) {
				GetComponent<RampDown>().Generate(1);
			} else {
				GetComponent<Ramp>().GenerateFull();
			}
		}

		// The second portal starts where the first one ended. The new position becomes the start
		// of the next call's first portal, which chains the portals together. The last argument
		// falls between -20 and -29.
		currentPortalPosition = Random.Range(0, 5);
		GetComponent<Portal>().Generate(lastPortalCenterPosition, currentPortalPosition, Random.Range(10f, 20f), - Random.Range(10, 20) - 10);


	}




}
