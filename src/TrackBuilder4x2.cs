/*
 * Sets up and builds a level of moving walls and portals. Awake assigns all LevelProperties fields
 * and lets difficulty 1 override part of them before base.Awake. GenerateNext scales its thrust
 * parameters by difficulty and builds walls in a fixed order. It attaches
 * ThrustAgainstPlayerAction straight to selected returned walls and switches the static lateral
 * teleport flag on and off between groups of walls. Walls kept in the list get a FadeOutAction at
 * difficulty above zero, and SetEndOfTrack runs last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrackBuilder4x2 : TrackBuilder
{
	public override void Awake()
	{
		LevelProperties.playerForwardSpeed = 0.14f;
		LevelProperties.playerHorizontalSpeed = 0.13f;
		LevelProperties.gravity = 0.32f;
		LevelProperties.playerSpeedIncreaseRate = 1f;
		LevelProperties.endOfTrackZ = 100f;
		LevelProperties.difficultyDecrease = 3;
		LevelProperties.difficultyIncludeLateralTeleport = true;
		LevelProperties.trackStartLengthEmpty = 25f;
		LevelProperties.viewDistance = 26f;
		LevelProperties.globalFadeOutDistance = 17f;
		LevelProperties.globalFadeOutSpeed = 0f;
		LevelProperties.colorChangeSeconds = 5;
		LevelProperties.currentMusicName = "music2";
		LevelProperties.currentMusicVolume = 1f;
		LevelProperties.cameraLookAtType = 0;
		LevelProperties.cameraCenterXDamping = 0.15f;
		LevelProperties.cameraCenterYDamping = 1f;
		LevelProperties.cameraCenterZDamping = 5f;
		// At difficulty 1 this distance becomes 4.5 * 1.3 = 5.85.
		LevelProperties.cameraCenterZDistanceAheadOfPlayer = 4.5f;
		LevelProperties.mainCameraYDamping = 0.5f;
		LevelProperties.mainCameraHeightDistance = 10f;
		LevelProperties.mainCameraDistanceFromCenter = -5.5f;
		LevelProperties.cameraRotationType = 0;
		LevelProperties.cameraRotationSpeedHorizontalAxis = 6f;
		LevelProperties.cameraRotationHorizontalRightMaxAngle = 290f;
		LevelProperties.cameraRotationHorizontalLeftMaxAngle = 70f;
		LevelProperties.cameraRotationSpeedVerticalAxis = 2f;
		LevelProperties.cameraRotationVerticalRightMaxAngle = 330f;
		LevelProperties.cameraRotationVerticalLeftMaxAngle = 30f;
		LevelProperties.cameraRotationChangeMinSeconds = 4;
		LevelProperties.cameraRotationChangeMaxSeconds = 6;
		LevelProperties.fadeOutDistance = 0f;
		LevelProperties.transparencySpeed = 0f;
		if (this.difficulty == 1)
		{
			LevelProperties.playerForwardSpeed = 0.275f;
			LevelProperties.playerHorizontalSpeed = 0.23f;
			LevelProperties.gravity = 0.5f;
			LevelProperties.trackStartLengthEmpty = 25f;
			LevelProperties.difficultyDecrease = 3;
			LevelProperties.difficultyIncludeLateralTeleport = true;
			// Reassigned to 25 and then scaled, which gives 37.5.
			LevelProperties.trackStartLengthEmpty *= 1.5f;
			LevelProperties.colorChangeSeconds = 4;
			LevelProperties.cameraCenterZDistanceAheadOfPlayer *= 1.3f;
			LevelProperties.mainCameraDistanceFromCenter *= 1.2f;
			// The camera distance goes from -5.5 to -6.6 and the height from 10 to 12.
			LevelProperties.mainCameraHeightDistance *= 1.2f;
			// The rotation type changes from 0 to 1 only at difficulty 1.
			LevelProperties.cameraRotationType = 1;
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
	/// No pattern helpers are used here. Each moving wall is built by adding the action to the
	/// GameObject that Generate returns, with the same three thrust values every time.
	/// </summary>
	protected override void GenerateNext()
	{
		WallSimple wallSimpleBuilder = GetComponent<WallSimple>();
		Portal portalBuilder = GetComponent<Portal>();
		List<GameObject> fadeOutList = new List<GameObject>();
		// Thrust settings for the moving walls; the harder variant gives 18, 6 and 0.045.
		float distanceFromPlayer = 12f;
		float distanceFromTarget = 4f;
		float thrustSpeed = 0.03f;
		if (this.difficulty > 0)
		{
			distanceFromPlayer *= 1.5f;
			distanceFromTarget *= 1.5f;
			thrustSpeed *= 1.5f;
		}
		// Random.Range(1, 3) with ints gives 1 or 2, so the position argument of this moving wall
		// varies from run to run.
		wallSimpleBuilder.Generate(UnityEngine.Random.Range(1, 3), false).AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add(wallSimpleBuilder.Generate(0, false));
		wallSimpleBuilder.Generate(4, false);
		wallSimpleBuilder.Generate(UnityEngine.Random.Range(1, 3), false).AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add(wallSimpleBuilder.Generate(4, false));
		wallSimpleBuilder.Generate(0, false);
		GetComponent<GroundSimple>().Generate(1);
		GetComponent<Ramp>().GenerateFull();
		GetComponent<GroundSimple>().Generate(3);
		// Both arguments are drawn at random: Range(0, 5) gives 0 to 4, and Range(1, 3) gives 1 or
		// 2.
		portalBuilder.Generate(UnityEngine.Random.Range(0, 5), UnityEngine.Random.Range(1, 3), 12f, -10);
		GetComponent<GroundSimple>().Generate(4);
		wallSimpleBuilder.Generate(0, false);
		wallSimpleBuilder.Generate(4, false).AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate(0, false);
		GetComponent<RampDown>().Generate(2);
		// The static flag is false around the plain Generate() walls and true again around the
		// walls built with 4 and 0. This matters only if the builders read it while they generate.
		LevelProperties.difficultyIncludeLateralTeleport = false;
		wallSimpleBuilder.Generate(UnityEngine.Random.Range(1, 3), false).AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate();
		fadeOutList.Add(wallSimpleBuilder.Generate());
		LevelProperties.difficultyIncludeLateralTeleport = true;
		wallSimpleBuilder.Generate(0, false);
		wallSimpleBuilder.Generate(4, false);
		LevelProperties.difficultyIncludeLateralTeleport = false;
		wallSimpleBuilder.Generate(UnityEngine.Random.Range(1, 3), false).AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate();
		fadeOutList.Add(wallSimpleBuilder.Generate());
		fadeOutList.Add(wallSimpleBuilder.Generate());
		wallSimpleBuilder.Generate().AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate();
		LevelProperties.difficultyIncludeLateralTeleport = true;
		wallSimpleBuilder.Generate(4, false);
		wallSimpleBuilder.Generate(0, false);
		// This is the last write to the flag in this method, so it stays false after GenerateNext
		// returns, although Awake set it to true.
		LevelProperties.difficultyIncludeLateralTeleport = false;
		wallSimpleBuilder.Generate();
		wallSimpleBuilder.Generate();
		wallSimpleBuilder.Generate().AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add(wallSimpleBuilder.Generate());
		wallSimpleBuilder.Generate().AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate();
		fadeOutList.Add(wallSimpleBuilder.Generate());
		// The track ends with a portal built with 3, 1, 2 and 0, followed by two consecutive
		// slashes.
		portalBuilder.Generate(3, 1, 2f, 0);
		GetComponent<Slash>().GenerateConsecutives(2, false);
		// The fade values are 16 and 0.03 only if Awake saw difficulty 1, and 0 and 0 otherwise.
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
