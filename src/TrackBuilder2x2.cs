/*
 * Sets up one level and its fixed opening stretch. Awake writes default movement, physics, camera,
 * music and fade values into the static LevelProperties, replaces part of them when difficulty is
 * 1, and only then calls base.Awake. PreTrackGeneration runs the base step, then calls the
 * WallSimple, RampDown, Slash, GroundSimple, Ramp and Diamond components on this GameObject in a
 * fixed order, keeping some returned walls in a list. When difficulty is above 0, each kept wall
 * gets a FadeOutAction built from the LevelProperties values Awake stored, so Awake must run
 * first; SetEndOfTrack is the final call.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackBuilder2x2 : TrackBuilder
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
		LevelProperties.cameraLookAtType = 1;
		LevelProperties.cameraCenterXDamping = 0;
		LevelProperties.cameraCenterYDamping = 0.5f;
		LevelProperties.cameraCenterZDamping = 5;
		LevelProperties.cameraCenterZDistanceAheadOfPlayer = 3.5f;
		LevelProperties.mainCameraYDamping = 1;
		LevelProperties.mainCameraHeightDistance = 8;
		LevelProperties.mainCameraDistanceFromCenter = -5.5f;
		LevelProperties.cameraRotationType = 0;
		LevelProperties.cameraRotationSpeedHorizontalAxis = 5;
		LevelProperties.cameraRotationHorizontalRightMaxAngle = 345;
		LevelProperties.cameraRotationHorizontalLeftMaxAngle = 15;
		LevelProperties.cameraRotationSpeedVerticalAxis = 3;
		LevelProperties.cameraRotationVerticalRightMaxAngle = 320;
		LevelProperties.cameraRotationVerticalLeftMaxAngle = 40;
		LevelProperties.cameraRotationChangeMinSeconds = 4;
		LevelProperties.cameraRotationChangeMaxSeconds = 4;
		LevelProperties.fadeOutDistance = 0;
		LevelProperties.transparencySpeed = 0;

		// Difficulty 1 overwrites only a subset of the defaults, so fields not repeated here, such
		// as endOfTrackZ, viewDistance and the music, keep their default values. Derived values:
		// empty start 26 * 1.5 = 39, camera lead 3.5 * 1.5 = 5.25, camera distance -5.5 * 1.2 =
		// -6.6, height 8 * 1.2 = 9.6.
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
			LevelProperties.transparencySpeed = 0.02f;
		}
		
		// Called after every LevelProperties write, so anything base.Awake reads from them already
		// holds this level's values.
		base.Awake ();
	}
	
	protected override void PreTrackGeneration ()
	{
		base.PreTrackGeneration ();
		// Holds only the GameObjects returned by the Generate calls wrapped in Add, six here;
		// calls whose result is dropped are left out of the fade-out pass below.
		List<GameObject> fadeOutList = new List<GameObject>();
		this.GetComponent<WallSimple> ().Generate ();
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<RampDown> ().Generate (2);
		this.GetComponent<Slash> ().GenerateConsecutives (2, true);
		this.GetComponent<WallSimple> ().Generate ();
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<WallSimple> ().Generate ();
		this.GetComponent<GroundSimple> ().Generate (2);
		this.GetComponent<Ramp> ().GenerateFull ();
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<GroundSimple> ().Generate (2);
		this.GetComponent<RampDown> ().Generate (4);
		this.GetComponent<WallSimple> ().GenerateZigZagInverted ();
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<Slash> ().GenerateConsecutives (2, true);
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<Diamond> ().Generate ();
		this.GetComponent<Slash> ().GenerateConsecutives (2, false);
		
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
		
		// Runs after the fade components are attached, as the last step of the sequence.
		SetEndOfTrack ();
	}
}
