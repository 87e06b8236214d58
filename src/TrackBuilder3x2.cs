/*
 * Sets up a longer level, with endOfTrackZ at 200 and a view distance of 30, whose pieces come
 * from GenerateNext. Awake writes default movement, camera, music and fade values into the static
 * LevelProperties, overrides part of them for difficulty 1, and then calls base.Awake.
 * GenerateNext relies mostly on thrust patterns: two Slash.patternThrust calls that also take this
 * builder, and nine WallSimple.patternThrust calls without a count, mixed with walls, ramps and
 * ground. It does not call base.GenerateNext. Seven returned walls are kept for a FadeOutAction
 * pass above difficulty 0 before SetEndOfTrack.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackBuilder3x2 : TrackBuilder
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
		LevelProperties.viewDistance = 30;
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
		LevelProperties.cameraRotationType = 1;
		LevelProperties.cameraRotationSpeedHorizontalAxis = 3;
		LevelProperties.cameraRotationHorizontalRightMaxAngle = 290;
		LevelProperties.cameraRotationHorizontalLeftMaxAngle = 70;
		LevelProperties.cameraRotationSpeedVerticalAxis = 3;
		LevelProperties.cameraRotationVerticalRightMaxAngle = 345;
		LevelProperties.cameraRotationVerticalLeftMaxAngle = 15;
		LevelProperties.cameraRotationChangeMinSeconds = 4;
		LevelProperties.cameraRotationChangeMaxSeconds = 4;
		LevelProperties.fadeOutDistance = 0;
		LevelProperties.transparencySpeed = 0;
		
		// Difficulty 1 values: speeds 0.26 forward and 0.22 sideways, camera lead fixed at 5.7,
		// empty start 25 * 1.5 = 37.5, camera distance -6.6 and height 9.6, with fade distance 16
		// and transparencySpeed 0.03.
		if (difficulty == 1)
		{
			LevelProperties.playerForwardSpeed = 0.26f;
			LevelProperties.playerHorizontalSpeed = 0.22f;
			LevelProperties.gravity = 0.5f;
			LevelProperties.difficultyDecrease = 2;
			LevelProperties.difficultyIncludeLateralTeleport = true ;
			LevelProperties.trackStartLengthEmpty = 25 * 1.5f;
			LevelProperties.colorChangeSeconds = 4;
			LevelProperties.cameraCenterZDistanceAheadOfPlayer = 5.7f;
			LevelProperties.mainCameraDistanceFromCenter = -5.5f * 1.2f;
			LevelProperties.mainCameraHeightDistance = 8 * 1.2f;
			LevelProperties.cameraRotationType = 1;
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
		
		// Called after every LevelProperties write, so base.Awake reads this level's values.
		base.Awake ();
	}
	
	protected override void GenerateNext ()
	{
		WallSimple wallSimple = this.GetComponent<WallSimple> ();
		// Cached because Slash.patternThrust is called twice below, each time with this builder as
		// its last argument.
		Slash slash = this.GetComponent<Slash> ();
		List<GameObject> fadeOutList = new List<GameObject>();
		this.GetComponent<RampDown> ().Generate (1);
		this.GetComponent<WallSimple> ().Generate ();
		// Integer Random.Range excludes its upper bound, so the first argument here is 1 or 2.
		this.GetComponent<WallSimple> ().Generate (Random.Range (1, 3), false);
		// Hard mode multiplies these by 1.5: distanceFromPlayer 16.5, distanceFromTarget 4.5,
		// thrustSpeed 0.075.
		float distanceFromPlayer = 11.0f;
		float distanceFromTarget = 3.0f;
		float thrustSpeed = 0.05f;
		if (difficulty > 0)
		{
			distanceFromPlayer = distanceFromPlayer*1.5f;
			distanceFromTarget = distanceFromTarget*1.5f;
			thrustSpeed = thrustSpeed*1.5f;
		}
		// Runs only after the thrust values are settled, so hard mode scales this call and every
		// later one.
		slash.patternThrust (2, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
		fadeOutList.Add(this.GetComponent<WallSimple> ().Generate ());
		// This WallSimple overload takes no count, unlike the one the other thrust sequences use.
		wallSimple.patternThrust (distanceFromPlayer, distanceFromTarget, thrustSpeed);
		this.GetComponent<WallSimple> ().Generate ();
		fadeOutList.Add(this.GetComponent<WallSimple> ().Generate ());
		wallSimple.patternThrust (distanceFromPlayer, distanceFromTarget, thrustSpeed);
		this.GetComponent<RampDown> ().Generate (2);
		wallSimple.patternThrust (distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<WallSimple> ().Generate ();
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		wallSimple.patternThrust (distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		wallSimple.patternThrust (distanceFromPlayer, distanceFromTarget, thrustSpeed);
		this.GetComponent<WallSimple> ().Generate ();
		this.GetComponent<Ramp> ().Generate ();
		// Runs between the Ramp piece and the six GroundSimple pieces, so moving it changes which
		// generator calls come before and after it.
		MovePivot (5, 0);
		this.GetComponent<GroundSimple> ().Generate (6);
		// The second Slash thrust, with a count of 3 here against 2 at the first one.
		slash.patternThrust (3, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
		wallSimple.patternThrust (distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimple.patternThrust (distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		wallSimple.patternThrust (distanceFromPlayer, distanceFromTarget, thrustSpeed);
		// The sequence ends on two thrust calls, after the last saved walls.
		wallSimple.patternThrust (distanceFromPlayer, distanceFromTarget, thrustSpeed);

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
		
		// Final call of GenerateNext, made after the fade components are attached.
		SetEndOfTrack ();
	}
}
