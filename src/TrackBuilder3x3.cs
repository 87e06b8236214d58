/*
 * Sets up and builds one track level. Awake writes the level's speed, gravity, track length, view,
 * fade, music and camera values into static LevelProperties fields, replaces part of them with
 * harder values when difficulty is 1, and then runs the base Awake. GenerateNext lays out a fixed
 * run of walls, slashes, ramps and ground through builder components on the same GameObject, and
 * keeps some of the returned walls in a list. When difficulty is above zero, each kept wall gets a
 * FadeOutAction, and SetEndOfTrack is called last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrackBuilder3x3 : TrackBuilder
{
	/// <summary>
	/// Every field is assigned first, so none of them keeps a value from an earlier level, and the
	/// difficulty 1 block then overrides part of them. base.Awake() runs only after both steps, so
	/// anything it reads sees the final values.
	/// </summary>
	public override void Awake()
	{
		LevelProperties.playerForwardSpeed = 0.17f;
		LevelProperties.playerHorizontalSpeed = 0.17f;
		LevelProperties.gravity = 0.3f;
		LevelProperties.playerSpeedIncreaseRate = 1f;
		LevelProperties.endOfTrackZ = 200f;
		LevelProperties.difficultyDecrease = 2;
		LevelProperties.difficultyIncludeLateralTeleport = false;
		LevelProperties.trackStartLengthEmpty = 25f;
		LevelProperties.viewDistance = 30f;
		LevelProperties.globalFadeOutDistance = 17f;
		LevelProperties.globalFadeOutSpeed = 0f;
		LevelProperties.colorChangeSeconds = 5;
		LevelProperties.currentMusicName = "music2";
		LevelProperties.currentMusicVolume = 1f;
		LevelProperties.cameraLookAtType = 0;
		LevelProperties.cameraCenterXDamping = 0.15f;
		LevelProperties.cameraCenterYDamping = 1f;
		LevelProperties.cameraCenterZDamping = 5f;
		LevelProperties.cameraCenterZDistanceAheadOfPlayer = 4.2f;
		LevelProperties.mainCameraYDamping = 0.5f;
		LevelProperties.mainCameraHeightDistance = 9f;
		LevelProperties.mainCameraDistanceFromCenter = -5.5f;
		LevelProperties.cameraRotationType = 1;
		LevelProperties.cameraRotationSpeedHorizontalAxis = 3f;
		LevelProperties.cameraRotationHorizontalRightMaxAngle = 320f;
		LevelProperties.cameraRotationHorizontalLeftMaxAngle = 40f;
		LevelProperties.cameraRotationSpeedVerticalAxis = 4f;
		LevelProperties.cameraRotationVerticalRightMaxAngle = 330f;
		LevelProperties.cameraRotationVerticalLeftMaxAngle = 30f;
		LevelProperties.cameraRotationChangeMinSeconds = 3;
		LevelProperties.cameraRotationChangeMaxSeconds = 5;
		// Fade distance and transparency speed stay 0 unless difficulty is 1. GenerateNext later
		// hands these two fields to each FadeOutAction it adds.
		LevelProperties.fadeOutDistance = 0f;
		LevelProperties.transparencySpeed = 0f;
		if (this.difficulty == 1)
		{
			LevelProperties.playerForwardSpeed = 0.26f;
			LevelProperties.playerHorizontalSpeed = 0.22f;
			LevelProperties.gravity = 0.5f;
			LevelProperties.difficultyDecrease = 2;
			LevelProperties.difficultyIncludeLateralTeleport = true;
			// This scales the value set above instead of assigning a new one: 25 * 1.5 = 37.5.
			LevelProperties.trackStartLengthEmpty *= 1.5f;
			LevelProperties.colorChangeSeconds = 4;
			LevelProperties.cameraCenterZDistanceAheadOfPlayer = 6f;
			// Both camera offsets scale by 1.2, so the distance -5.5 becomes -6.6 and the height 9
			// becomes 10.8.
			LevelProperties.mainCameraDistanceFromCenter *= 1.2f;
			LevelProperties.mainCameraHeightDistance *= 1.2f;
			LevelProperties.cameraRotationType = 0;
			LevelProperties.cameraRotationSpeedHorizontalAxis = 5f;
			LevelProperties.cameraRotationHorizontalRightMaxAngle = 330f;
			LevelProperties.cameraRotationHorizontalLeftMaxAngle = 30f;
			LevelProperties.cameraRotationSpeedVerticalAxis = 6f;
			LevelProperties.cameraRotationVerticalRightMaxAngle = 300f;
			LevelProperties.cameraRotationVerticalLeftMaxAngle = 60f;
			LevelProperties.cameraRotationChangeMinSeconds = 3;
			LevelProperties.cameraRotationChangeMaxSeconds = 5;
			LevelProperties.fadeOutDistance = 16f;
			LevelProperties.transparencySpeed = 0.03f;
		}
		base.Awake();
	}

	/// <summary>
	/// Builds the pieces in the order of the calls below. WallSimple and Slash are looked up once
	/// and reused, while Ramp, RampDown and GroundSimple are fetched again at each use.
	/// </summary>
	protected override void GenerateNext()
	{
		WallSimple wallSimpleBuilder = GetComponent<WallSimple>();
		Slash slashBuilder = GetComponent<Slash>();
		List<GameObject> fadeOutList = new List<GameObject>();
		// Thrust settings for the moving obstacles; the harder variant gives 15, 4.5 and 0.075.
		float distanceFromPlayer = 10f;
		float distanceFromTarget = 3f;
		float thrustSpeed = 0.05f;
		// This tests difficulty > 0, but Awake tests difficulty == 1. A difficulty above 1
		// therefore gets the harder thrust and the fade pass here, while its LevelProperties stay
		// at the base values.
		if (this.difficulty > 0)
		{
			distanceFromPlayer *= 1.5f;
			distanceFromTarget *= 1.5f;
			thrustSpeed *= 1.5f;
		}
		wallSimpleBuilder.Generate(3, false);
		wallSimpleBuilder.patternThrustThenOneStill(2, 1, 0, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
		wallSimpleBuilder.patternThrustThenOneStill(2, 3, 4, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
		wallSimpleBuilder.patternThrust(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.patternThrust(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate();
		// Only walls whose return value is added to the list are faded later. All other pieces
		// stay as built.
		fadeOutList.Add(wallSimpleBuilder.Generate());
		GetComponent<RampDown>().Generate(2);
		wallSimpleBuilder.patternThrust(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate();
		wallSimpleBuilder.patternThrust(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.GenerateZigZag();
		fadeOutList.Add(wallSimpleBuilder.Generate());
		GetComponent<Ramp>().Generate();
		GetComponent<Ramp>().Generate();
		GetComponent<GroundSimple>().Generate(4);
		// The Slash pattern takes a leading count and this builder. Two of the WallSimple
		// patternThrust calls take neither.
		slashBuilder.patternThrust(2, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
		fadeOutList.Add(wallSimpleBuilder.Generate());
		wallSimpleBuilder.patternThrustThenOneStill(2, 3, 2, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
		wallSimpleBuilder.patternThrustThenOneStill(2, 0, 1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
		slashBuilder.patternThrust(2, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
		fadeOutList.Add(wallSimpleBuilder.Generate());
		GetComponent<Slash>().patternThrust(2, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
		wallSimpleBuilder.Generate();
		GetComponent<Ramp>().Generate();
		wallSimpleBuilder.patternThrustThenOneStill(2, 1, 2, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
		// The int overload of UnityEngine.Random.Range leaves out its upper bound, so this passes
		// either 1 or 2.
		fadeOutList.Add(wallSimpleBuilder.Generate(UnityEngine.Random.Range(1, 3), false));
		// Fade actions are added only after the whole sequence exists. At difficulty 0 the filled
		// list is dropped.
		if (this.difficulty > 0)
		{
			foreach (GameObject wall in fadeOutList)
			{
				wall.AddComponent<FadeOutAction>().SetProperties(LevelProperties.fadeOutDistance, LevelProperties.transparencySpeed);
			}
		}
		// Called after every piece and fade action has been created.
		this.SetEndOfTrack();
	}
}
