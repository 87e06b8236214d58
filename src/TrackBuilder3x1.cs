/*
 * Sets up a longer level, with endOfTrackZ at 200, whose pieces come from GenerateNext rather than
 * PreTrackGeneration. Awake writes default movement, camera, music and fade values into the static
 * LevelProperties, overrides part of them for difficulty 1, and then calls base.Awake.
 * GenerateNext interleaves WallSimple walls with thrust patterns, ramps and slashes, using thrust
 * distances and speed that scale with difficulty. It does not call base.GenerateNext. Five
 * returned walls are kept for a FadeOutAction pass above difficulty 0, and SetEndOfTrack is the
 * last call.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackBuilder3x1 : TrackBuilder
{
	public override void Awake ()
	{
		LevelProperties.playerForwardSpeed = 0.16f;
		LevelProperties.playerHorizontalSpeed = 0.16f;
		LevelProperties.gravity = 0.3f;
		LevelProperties.playerSpeedIncreaseRate = 1;
		LevelProperties.endOfTrackZ = 200;
		LevelProperties.difficultyDecrease = 2;
		LevelProperties.difficultyIncludeLateralTeleport = false;
		LevelProperties.trackStartLengthEmpty = 25;
		LevelProperties.viewDistance = 26;
		LevelProperties.globalFadeOutDistance = 17;
		LevelProperties.globalFadeOutSpeed = 0;
		LevelProperties.colorChangeSeconds = 5;
		LevelProperties.currentMusicName = "music2";
		LevelProperties.currentMusicVolume = 1;
		LevelProperties.cameraLookAtType = 0;
		LevelProperties.cameraCenterXDamping = 0.15f;
		LevelProperties.cameraCenterYDamping = 1f;
		LevelProperties.cameraCenterZDamping = 5;
		LevelProperties.cameraCenterZDistanceAheadOfPlayer = 4f;
		LevelProperties.mainCameraYDamping = 0.5f;
		LevelProperties.mainCameraHeightDistance = 8;
		LevelProperties.mainCameraDistanceFromCenter = -5.5f;
		LevelProperties.cameraRotationType = 0;
		LevelProperties.cameraRotationSpeedHorizontalAxis = 6;
		LevelProperties.cameraRotationHorizontalRightMaxAngle = 290;
		LevelProperties.cameraRotationHorizontalLeftMaxAngle = 70;
		LevelProperties.cameraRotationSpeedVerticalAxis = 4;
		LevelProperties.cameraRotationVerticalRightMaxAngle = 330;
		LevelProperties.cameraRotationVerticalLeftMaxAngle = 30;
		LevelProperties.cameraRotationChangeMinSeconds = 4;
		LevelProperties.cameraRotationChangeMaxSeconds = 4;
		LevelProperties.fadeOutDistance = 0;
		LevelProperties.transparencySpeed = 0;
		
		if (difficulty == 1)
		{
			// Difficulty 1 values: speeds 0.26 forward and 0.22 sideways, a fixed camera lead of
			// 5.7 instead of a multiplied one, empty start 25 * 1.5 = 37.5, and transparencySpeed
			// 0.03 with fade distance 16.
			LevelProperties.playerForwardSpeed = 0.26f;
			LevelProperties.playerHorizontalSpeed = 0.22f;
			LevelProperties.gravity = 0.5f;
			LevelProperties.difficultyDecrease = 2;
			LevelProperties.difficultyIncludeLateralTeleport = true;
			LevelProperties.trackStartLengthEmpty = 25 * 1.5f;
			LevelProperties.colorChangeSeconds = 4;
			LevelProperties.cameraCenterZDistanceAheadOfPlayer = 5.7f;
			LevelProperties.mainCameraDistanceFromCenter = -5.5f * 1.2f;
			LevelProperties.mainCameraHeightDistance = 8 * 1.2f;
			LevelProperties.cameraRotationType = 0;
			LevelProperties.cameraRotationSpeedHorizontalAxis = 5;
			LevelProperties.cameraRotationHorizontalRightMaxAngle = 330;
			LevelProperties.cameraRotationHorizontalLeftMaxAngle = 30;
			LevelProperties.cameraRotationSpeedVerticalAxis = 6;
			LevelProperties.cameraRotationVerticalRightMaxAngle = 300;
			LevelProperties.cameraRotationVerticalLeftMaxAngle = 60;
			LevelProperties.cameraRotationChangeMinSeconds = 3;
			LevelProperties.cameraRotationChangeMaxSeconds = 5;
			LevelProperties.fadeOutDistance = 16;
			LevelProperties.transparencySpeed = 0.03f;
		}

		// Called after every LevelProperties write, so base.Awake sees these values.
		base.Awake ();
	}
	
	protected override void GenerateNext ()
	{
		// Cached for the patternThrust calls; GetComponent returns the first WallSimple on the
		// GameObject, so the cached and re-fetched calls below reach the same component.
		WallSimple wallSimple = this.GetComponent<WallSimple> ();
		List<GameObject> fadeOutList = new List<GameObject>();
		// Thrust settings for patternThrust. On hard mode each is multiplied by 1.5: distanceFromPlayer
		// 18, distanceFromTarget 6, thrustSpeed 0.075.
		float distanceFromPlayer = 12;
		float distanceFromTarget = 4;
		float thrustSpeed = 0.05f;
		if (difficulty > 0)
		{
			distanceFromPlayer = distanceFromPlayer*1.5f;
			distanceFromTarget = distanceFromTarget*1.5f;
			thrustSpeed = thrustSpeed*1.5f;
		}
		// Unity's integer Random.Range excludes its upper bound, so Random.Range(0, 1) always
		// yields 0, and Random.Range(3, 4) two lines down always yields 3.
		this.GetComponent<WallSimple> ().Generate (Random.Range (0, 1), false);
		// Each thrust call gets the distances and speed settled above, so hard mode applies to
		// every pattern in this sequence.
		wallSimple.patternThrust (2, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		this.GetComponent<WallSimple> ().Generate (Random.Range (3, 4), false);
		fadeOutList.Add(this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<WallSimple> ().Generate ();
		// Random.Range(1, 3) yields 1 or 2, never 3, making this the only thrust call here whose
		// first argument varies.
		wallSimple.patternThrust (Random.Range (1, 3), distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add(this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<RampDown> ().Generate (3);
		this.GetComponent<WallSimple> ().Generate ();
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		wallSimple.patternThrust (3, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		this.GetComponent<WallSimple> ().Generate ();
		wallSimple.patternThrust (2, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<RampDown> ().Generate (2);
		this.GetComponent<Slash> ().GenerateConsecutives (2, false);
		this.GetComponent<RampDown> ().Generate (2);
		this.GetComponent<WallSimple> ().Generate ();
		wallSimple.patternThrust (1, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		wallSimple.patternThrust (3, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		this.GetComponent<WallSimple> ().Generate ();

		// This tests difficulty > 0 while Awake tests difficulty == 1, so a difficulty above 1
		// reaches this loop with the defaults fadeOutDistance 0 and transparencySpeed 0.
		if (difficulty > 0)
		{
			foreach (GameObject g in fadeOutList)
			{
				FadeOutAction fadeOutAction = g.AddComponent<FadeOutAction>();
				fadeOutAction.SetProperties(LevelProperties.fadeOutDistance, LevelProperties.transparencySpeed);
			}
		}
		
		// Runs after the fade pass, as the last step of GenerateNext.
		SetEndOfTrack ();
	}
}
