/*
 * Sets up one level with its own music and a shorter empty start. Awake writes default speeds,
 * gravity, camera damping and rotation limits and fade values into the static LevelProperties,
 * overwrites part of them when difficulty is 1, then calls base.Awake. PreTrackGeneration runs the
 * base step and calls the Ramp, GroundSimple, Slash, WallSimple, ZigZag and RampDown components on
 * this GameObject in a fixed order. Six returned walls are kept; above difficulty 0 each receives
 * a FadeOutAction from the stored fade values before SetEndOfTrack ends the sequence.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackBuilder2x4 : TrackBuilder
{
	public override void Awake ()
	{
		LevelProperties.playerForwardSpeed = 0.16f;
		LevelProperties.playerHorizontalSpeed = 0.16f;
		LevelProperties.gravity = 0.3f;
		LevelProperties.playerSpeedIncreaseRate = 1;
		LevelProperties.endOfTrackZ = 100;
		LevelProperties.difficultyDecrease = 2;
		LevelProperties.difficultyIncludeLateralTeleport = false;
		// Empty start length of 19; difficulty 1 raises it to 19 * 1.5 = 28.5.
		LevelProperties.trackStartLengthEmpty = 19;
		LevelProperties.viewDistance = 26;
		LevelProperties.globalFadeOutDistance = 17;
		LevelProperties.globalFadeOutSpeed = 0;
		LevelProperties.colorChangeSeconds = 5;
		LevelProperties.currentMusicName = "music3";
		LevelProperties.currentMusicVolume = 1;
		LevelProperties.cameraLookAtType = 0;
		LevelProperties.cameraCenterXDamping = 0.15f;
		LevelProperties.cameraCenterYDamping = 0.5f;
		LevelProperties.cameraCenterZDamping = 5;
		LevelProperties.cameraCenterZDistanceAheadOfPlayer = 3.5f;
		LevelProperties.mainCameraYDamping = 0.3f;
		LevelProperties.mainCameraHeightDistance = 8;
		LevelProperties.mainCameraDistanceFromCenter = -5.5f;
		LevelProperties.cameraRotationType = 1;
		LevelProperties.cameraRotationSpeedHorizontalAxis = 4;
		LevelProperties.cameraRotationHorizontalRightMaxAngle = 340;
		LevelProperties.cameraRotationHorizontalLeftMaxAngle = 20;
		LevelProperties.cameraRotationSpeedVerticalAxis = 6;
		LevelProperties.cameraRotationVerticalRightMaxAngle = 350;
		LevelProperties.cameraRotationVerticalLeftMaxAngle = 10;
		LevelProperties.cameraRotationChangeMinSeconds = 4;
		LevelProperties.cameraRotationChangeMaxSeconds = 4;
		LevelProperties.fadeOutDistance = 0;
		LevelProperties.transparencySpeed = 0;
		
		// Difficulty 1 values: speeds 0.245 forward and 0.21 sideways, gravity 0.5, camera lead
		// 3.5 * 1.5 = 5.25, camera distance -5.5 * 1.2 = -6.6, height 8 * 1.2 = 9.6, and a fade
		// distance of 16 with transparencySpeed 0.02. Fields not listed keep the defaults above.
		if (difficulty == 1)
		{
			LevelProperties.playerForwardSpeed = 0.245f;
			LevelProperties.playerHorizontalSpeed = 0.21f;
			LevelProperties.gravity = 0.5f;
			LevelProperties.difficultyDecrease = 2;
			LevelProperties.difficultyIncludeLateralTeleport = true;
			LevelProperties.trackStartLengthEmpty = 19 * 1.5f;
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
		
		// Runs after every LevelProperties write, so base.Awake reads this level's values.
		base.Awake ();
	}
	
	protected override void PreTrackGeneration ()
	{
		base.PreTrackGeneration ();
		// Receives only the results of the Generate calls wrapped in Add, six in total; the other
		// wall results are dropped.
		List<GameObject> fadeOutList = new List<GameObject>();
		this.GetComponent<Ramp> ().GenerateFull ();
		this.GetComponent<GroundSimple> ().Generate (4);
		this.GetComponent<Slash> ().GenerateConsecutives (3, false);
		this.GetComponent<WallSimple> ().Generate ();
		this.GetComponent<WallSimple> ().Generate ();
		this.GetComponent<WallSimple> ().GenerateZigZag ();
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		// Four single Slash calls in place of GenerateConsecutives: the first argument is true
		// twice, then false twice, and the second argument is false each time.
		this.GetComponent<Slash> ().Generate (true, false);
		this.GetComponent<Slash> ().Generate (true, false);
		this.GetComponent<Slash> ().Generate (false, false);
		this.GetComponent<Slash> ().Generate (false, false);
		this.GetComponent<WallSimple> ().Generate ();
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<Slash> ().GenerateConsecutives (2, true);
		this.GetComponent<WallSimple> ().Generate ();
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<WallSimple> ().Generate ();
		this.GetComponent<ZigZag> ().Generate ();
		this.GetComponent<WallSimple> ().Generate ();
		// RampDown gets 6 here, the largest count passed to any generator in this sequence.
		this.GetComponent<RampDown> ().Generate (6);
		this.GetComponent<WallSimple> ().Generate ();
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		fadeOutList.Add (this.GetComponent<WallSimple> ().Generate ());
		this.GetComponent<Slash> ().GenerateConsecutives (2, false);

		// Uses difficulty > 0, so the fade pass depends on a wider test than the difficulty == 1
		// check in Awake that sets its values.
		if (difficulty > 0)
		{
			foreach (GameObject g in fadeOutList)
			{
				FadeOutAction fadeOutAction = g.AddComponent<FadeOutAction>();
				fadeOutAction.SetProperties(LevelProperties.fadeOutDistance, LevelProperties.transparencySpeed);
			}
		}
		
		// Final call, made after the fade components are attached.
		SetEndOfTrack ();
	}
}
