/*
 * Sets up one level and its fixed opening stretch. Awake writes default movement, gravity, camera
 * damping and rotation limits, music and fade values into the static LevelProperties, replaces
 * part of them when difficulty is 1, and then calls base.Awake. PreTrackGeneration calls the base
 * step, then drives the Ramp, GroundSimple, WallSimple, ZigZag and Slash components on this
 * GameObject one call after another. Five returned walls are saved; above difficulty 0 each gets a
 * FadeOutAction using the stored fadeOutDistance and transparencySpeed, and SetEndOfTrack is
 * called last.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackBuilder2x3 : TrackBuilder
{
	public override void Awake ()
	{
		LevelProperties.playerForwardSpeed = 0.15f;
		LevelProperties.playerHorizontalSpeed = 0.15f;
		LevelProperties.gravity = 0.3f;
		LevelProperties.playerSpeedIncreaseRate = 1;
		LevelProperties.endOfTrackZ = 100;
		LevelProperties.difficultyDecrease = 2;
		LevelProperties.difficultyIncludeLateralTeleport = false;
		LevelProperties.trackStartLengthEmpty = 26;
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
		LevelProperties.cameraCenterZDistanceAheadOfPlayer = 3.5f;
		LevelProperties.mainCameraYDamping = 0.5f;
		LevelProperties.mainCameraHeightDistance = 8;
		LevelProperties.mainCameraDistanceFromCenter = -5.5f;
		LevelProperties.cameraRotationType = 0;
		LevelProperties.cameraRotationSpeedHorizontalAxis = 6;
		LevelProperties.cameraRotationHorizontalRightMaxAngle = 290;
		LevelProperties.cameraRotationHorizontalLeftMaxAngle = 70;
		LevelProperties.cameraRotationSpeedVerticalAxis = 4;
		LevelProperties.cameraRotationVerticalRightMaxAngle = 325;
		LevelProperties.cameraRotationVerticalLeftMaxAngle = 35;
		LevelProperties.cameraRotationChangeMinSeconds = 4;
		LevelProperties.cameraRotationChangeMaxSeconds = 6;
		LevelProperties.fadeOutDistance = 0;
		LevelProperties.transparencySpeed = 0;

		// Hard-mode overrides; cameraRotationType stays 0 here, the same as the default. Derived
		// values: empty start 26 * 1.5 = 39, camera lead 3.5 * 1.5 = 5.25, camera distance -5.5 *
		// 1.2 = -6.6 and height 8 * 1.2 = 9.6.
		if (difficulty == 1)
		{
			LevelProperties.playerForwardSpeed = 0.245f;
			LevelProperties.playerHorizontalSpeed = 0.21f;
			LevelProperties.gravity = 0.5f;
			LevelProperties.difficultyDecrease = 2;
			LevelProperties.difficultyIncludeLateralTeleport = true;
			LevelProperties.trackStartLengthEmpty = 26 * 1.5f;
			LevelProperties.colorChangeSeconds = 4;
			LevelProperties.cameraCenterZDistanceAheadOfPlayer = 3.5f * 1.5f;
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
			LevelProperties.transparencySpeed = 0.02f;
		}

		// Called last, so the base class works from the LevelProperties already written above
		// rather than stale ones.
		base.Awake ();
	}
	
	protected override void PreTrackGeneration ()
	{
		base.PreTrackGeneration ();
		List<GameObject> fadeOutList = new List<GameObject>();
		// This Ramp overload takes an int array, here {1, 3}, unlike the GenerateFull call further
		// down.
		this.GetComponent<Ramp> ().Generate (new int[]{1,3});
		this.GetComponent<GroundSimple> ().Generate (2);
		this.GetComponent<WallSimple> ().Generate ();
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<WallSimple> ().Generate ();
		this.GetComponent<WallSimple> ().GenerateZigZag ();
		this.GetComponent<ZigZag> ().Generate (false, false);
		this.GetComponent<Ramp> ().GenerateFull ();
		this.GetComponent<Slash> ().GenerateConsecutives (3, false);
		this.GetComponent<WallSimple> ().Generate ();
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<WallSimple> ().Generate ();
		this.GetComponent<Slash> ().GenerateConsecutives (2, true);
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<WallSimple> ().Generate ();
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		// Runs only after all generation, so every saved wall already exists; at difficulty 0 the
		// list is still filled, but no component is added to any entry.
		if (difficulty > 0)
		{
			foreach (GameObject g in fadeOutList)
			{
				FadeOutAction fadeOutAction = g.AddComponent<FadeOutAction>();
				fadeOutAction.SetProperties(LevelProperties.fadeOutDistance, LevelProperties.transparencySpeed);
			}
		}
		
		// Closes the sequence after the fade components are in place.
		SetEndOfTrack ();
	}
}
