/*
 * Sets up and builds a level of moving walls, ramps and portals. Awake assigns every
 * LevelProperties field, with look-at type 1 and a vertical rotation speed of 10, then applies the
 * difficulty 1 overrides before base.Awake. GenerateNext scales the thrust values, attaches
 * ThrustAgainstPlayerAction directly to chosen walls, and uses the Ramp and Portal overloads that
 * take an int array or a float with an int. It switches the static teleport flag between wall
 * groups. Walls in its list get a FadeOutAction when difficulty is above zero, and SetEndOfTrack
 * is called last.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrackBuilder4x3 : TrackBuilder
{
	public override void Awake()
	{
		LevelProperties.playerForwardSpeed = 0.17f;
		LevelProperties.playerHorizontalSpeed = 0.17f;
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
		// Among these builders, only this base setup uses cameraLookAtType 1 and a vertical
		// rotation speed of 10.
		LevelProperties.cameraLookAtType = 1;
		LevelProperties.cameraCenterXDamping = 0.15f;
		LevelProperties.cameraCenterYDamping = 1f;
		LevelProperties.cameraCenterZDamping = 5f;
		LevelProperties.cameraCenterZDistanceAheadOfPlayer = 5f;
		LevelProperties.mainCameraYDamping = 0.5f;
		LevelProperties.mainCameraHeightDistance = 10f;
		LevelProperties.mainCameraDistanceFromCenter = -5.5f;
		LevelProperties.cameraRotationType = 0;
		LevelProperties.cameraRotationSpeedHorizontalAxis = 6f;
		LevelProperties.cameraRotationHorizontalRightMaxAngle = 320f;
		LevelProperties.cameraRotationHorizontalLeftMaxAngle = 40f;
		LevelProperties.cameraRotationSpeedVerticalAxis = 10f;
		LevelProperties.cameraRotationVerticalRightMaxAngle = 300f;
		LevelProperties.cameraRotationVerticalLeftMaxAngle = 60f;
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
			// difficultyDecrease drops from 3 to 2 at difficulty 1, while the other values in this
			// block rise.
			LevelProperties.difficultyDecrease = 2;
			LevelProperties.difficultyIncludeLateralTeleport = true;
			LevelProperties.trackStartLengthEmpty *= 1.5f;
			LevelProperties.colorChangeSeconds = 4;
			// 5 * 1.2 = 6.
			LevelProperties.cameraCenterZDistanceAheadOfPlayer *= 1.2f;
			LevelProperties.mainCameraDistanceFromCenter *= 1.2f;
			// The camera distance goes from -5.5 to -6.6 and the height from 10 to 12.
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
	/// The moving walls are made by adding the action to the GameObject that each Generate call
	/// returns. All of them share the thrust values set below.
	/// </summary>
	protected override void GenerateNext()
	{
		WallSimple wallSimpleBuilder = GetComponent<WallSimple>();
		Portal portalBuilder = GetComponent<Portal>();
		List<GameObject> fadeOutList = new List<GameObject>();
		// Thrust settings for the moving walls; the harder variant gives 16.5, 6 and 0.045.
		float distanceFromPlayer = 11f;
		float distanceFromTarget = 4f;
		float thrustSpeed = 0.03f;
		if (this.difficulty > 0)
		{
			distanceFromPlayer *= 1.5f;
			distanceFromTarget *= 1.5f;
			thrustSpeed *= 1.5f;
		}
		wallSimpleBuilder.Generate(1, false);
		wallSimpleBuilder.Generate(2, false).AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate(4, false);
		wallSimpleBuilder.Generate(1, false).AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate(3, false);
		wallSimpleBuilder.Generate();
		wallSimpleBuilder.Generate(1, false).AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		GetComponent<GroundSimple>().Generate(1);
		// This Ramp overload takes an int array, here holding one element. A later call passes 3
		// the same way.
		GetComponent<Ramp>().Generate(new int[] { 1 });
		GetComponent<GroundSimple>().Generate(3);
		// The two-argument Portal overload takes a float and an int. It is used again further down
		// with -1 and 10.
		portalBuilder.Generate(12f, -10);
		GetComponent<GroundSimple>().Generate(4);
		wallSimpleBuilder.Generate(2, false);
		fadeOutList.Add(wallSimpleBuilder.Generate(0, false));
		wallSimpleBuilder.Generate(4, false);
		wallSimpleBuilder.Generate(0, false);
		GetComponent<RampDown>().Generate(2);
		// Lateral teleport is switched off around the plain Generate() walls and back on around
		// the walls at 0 and 4. The global flag is left false.
		LevelProperties.difficultyIncludeLateralTeleport = false;
		// Both plain walls built while the flag is false are kept for the fade pass.
		fadeOutList.Add(wallSimpleBuilder.Generate());
		fadeOutList.Add(wallSimpleBuilder.Generate());
		LevelProperties.difficultyIncludeLateralTeleport = true;
		wallSimpleBuilder.Generate(0, false);
		wallSimpleBuilder.Generate(4, false);
		LevelProperties.difficultyIncludeLateralTeleport = false;
		fadeOutList.Add(wallSimpleBuilder.Generate());
		fadeOutList.Add(wallSimpleBuilder.Generate());
		GetComponent<RampDown>().Generate(1);
		wallSimpleBuilder.Generate();
		// Only the middle wall of this group of three gets a thrust action.
		wallSimpleBuilder.Generate().AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate();
		LevelProperties.difficultyIncludeLateralTeleport = true;
		wallSimpleBuilder.Generate(0, false);
		wallSimpleBuilder.Generate(4, false);
		LevelProperties.difficultyIncludeLateralTeleport = false;
		portalBuilder.Generate(-1f, 10);
		GetComponent<GroundSimple>().Generate(7);
		wallSimpleBuilder.Generate();
		wallSimpleBuilder.Generate();
		// A moving wall built with 3 comes just before the ramp built with { 3 }.
		wallSimpleBuilder.Generate(3, false).AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		GetComponent<Ramp>().Generate(new int[] { 3 });
		wallSimpleBuilder.Generate();
		wallSimpleBuilder.Generate();
		wallSimpleBuilder.Generate().AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		// The last two plain walls are kept for fading. The four-argument portals that follow are
		// not.
		fadeOutList.Add(wallSimpleBuilder.Generate());
		fadeOutList.Add(wallSimpleBuilder.Generate());
		// The track ends with two four-argument portals, built with 3, 1 and with 1, 4, with three
		// ground pieces between them.
		portalBuilder.Generate(3, 1, 2f, 0);
		GetComponent<GroundSimple>().Generate(3);
		portalBuilder.Generate(1, 4, 2f, 0);
		// Awake sets the fade values to 16 and 0.03 only for difficulty 1, and leaves them at 0
		// and 0 otherwise.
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
