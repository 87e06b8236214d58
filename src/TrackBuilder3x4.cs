/*
 * Sets up and builds a longer track level on the same pattern. Awake assigns every LevelProperties
 * field, using view distance 33 and "music3", lets the difficulty 1 block override part of them,
 * and then calls base.Awake. GenerateNext chains WallSimple, Slash, Ramp, RampDown, ZigZag and
 * GroundSimple calls in a fixed order, adding thrust patterns between walls and collecting the
 * walls it will fade. After the sequence, and only when difficulty is above zero, each collected
 * wall gets a FadeOutAction with the level's fade values, and SetEndOfTrack closes the track.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrackBuilder3x4 : TrackBuilder
{
	/// <summary>
	/// All fields are written before the difficulty check, and base.Awake() is called last, so the
	/// base sees this level's values whichever branch ran.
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
		LevelProperties.viewDistance = 33f;
		LevelProperties.globalFadeOutDistance = 17f;
		LevelProperties.globalFadeOutSpeed = 0f;
		LevelProperties.colorChangeSeconds = 5;
		LevelProperties.currentMusicName = "music3";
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
		// At the base difficulty the horizontal rotation limits are 290 and 70. The difficulty 1
		// block replaces them with 330 and 30.
		LevelProperties.cameraRotationHorizontalRightMaxAngle = 290f;
		LevelProperties.cameraRotationHorizontalLeftMaxAngle = 70f;
		LevelProperties.cameraRotationSpeedVerticalAxis = 5f;
		LevelProperties.cameraRotationVerticalRightMaxAngle = 330f;
		LevelProperties.cameraRotationVerticalLeftMaxAngle = 30f;
		LevelProperties.cameraRotationChangeMinSeconds = 4;
		LevelProperties.cameraRotationChangeMaxSeconds = 6;
		LevelProperties.fadeOutDistance = 0f;
		LevelProperties.transparencySpeed = 0f;
		if (this.difficulty == 1)
		{
			LevelProperties.playerForwardSpeed = 0.26f;
			LevelProperties.playerHorizontalSpeed = 0.22f;
			LevelProperties.gravity = 0.5f;
			LevelProperties.difficultyDecrease = 2;
			LevelProperties.difficultyIncludeLateralTeleport = true;
			// Scaled from the 25 assigned above: 25 * 1.5 = 37.5.
			LevelProperties.trackStartLengthEmpty *= 1.5f;
			LevelProperties.colorChangeSeconds = 4;
			LevelProperties.cameraCenterZDistanceAheadOfPlayer = 6f;
			// The camera distance goes from -5.5 to -6.6 and the height from 9 to 10.8.
			LevelProperties.mainCameraDistanceFromCenter *= 1.2f;
			LevelProperties.mainCameraHeightDistance *= 1.2f;
			// cameraRotationType is 1 in both branches here. The assignment still runs, but it
			// leaves the value unchanged.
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
	/// The call order below is the layout order of the track. WallSimple and Slash are fetched
	/// once, and the other builders are looked up at each call.
	/// </summary>
	protected override void GenerateNext()
	{
		WallSimple wallSimpleBuilder = GetComponent<WallSimple>();
		Slash slashBuilder = GetComponent<Slash>();
		List<GameObject> fadeOutList = new List<GameObject>();
		float distanceFromPlayer = 10f;
		float distanceFromTarget = 3f;
		float thrustSpeed = 0.05f;
		if (this.difficulty > 0)
		{
			// The distance from the player grows more here than in the other setups: 10 * 1.8 =
			// 18, while the target distance becomes 4.5 and the thrust speed 0.075.
			distanceFromPlayer *= 1.8f;
			distanceFromTarget *= 1.5f;
			thrustSpeed *= 1.5f;
		}
		wallSimpleBuilder.Generate();
		// The Slash pattern receives a count of 3 and this builder. The WallSimple patternThrust
		// calls below take either a leading int or no int, and never the builder.
		slashBuilder.patternThrust(3, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
		fadeOutList.Add(wallSimpleBuilder.Generate());
		wallSimpleBuilder.Generate();
		GetComponent<RampDown>().Generate(2);
		fadeOutList.Add(wallSimpleBuilder.Generate());
		wallSimpleBuilder.patternThrust(1, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate(2, false);
		wallSimpleBuilder.patternThrust(0, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		// The return value of this call goes into the list, so this wall can get a FadeOutAction
		// later. The Generate(2, false) call just before it returns a wall that is thrown away.
		fadeOutList.Add(wallSimpleBuilder.Generate(1, false));
		wallSimpleBuilder.patternThrust(3, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add(wallSimpleBuilder.Generate(2, false));
		wallSimpleBuilder.patternThrust(4, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate(2, false);
		fadeOutList.Add(wallSimpleBuilder.Generate());
		wallSimpleBuilder.Generate();
		wallSimpleBuilder.patternThrust(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add(wallSimpleBuilder.Generate());
		// Three ramps in a row, built with 2, 3 and 2, followed by a ZigZag before the next thrust
		// patterns.
		GetComponent<Ramp>().Generate(2);
		GetComponent<Ramp>().Generate(3);
		GetComponent<Ramp>().Generate(2);
		GetComponent<ZigZag>().Generate();
		wallSimpleBuilder.patternThrust(1, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.patternThrust(3, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add(wallSimpleBuilder.Generate(2, false));
		wallSimpleBuilder.patternThrust(4, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add(wallSimpleBuilder.Generate(3, false));
		GetComponent<RampDown>().Generate(1);
		wallSimpleBuilder.patternThrust(4, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.patternThrust(2, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate(1, false);
		wallSimpleBuilder.patternThrust(3, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add(wallSimpleBuilder.Generate(2, false));
		GetComponent<Ramp>().Generate(2);
		// Two ground pieces in a row, the first built with 5 and the second with no argument.
		GetComponent<GroundSimple>().Generate(5);
		GetComponent<GroundSimple>().Generate();
		wallSimpleBuilder.Generate(0, false);
		wallSimpleBuilder.patternThrust(0, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate(2, false);
		wallSimpleBuilder.patternThrust(4, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		// patternThrust with 4 is called twice in a row here, so the same call is stacked before
		// the next wall.
		wallSimpleBuilder.patternThrust(4, distanceFromPlayer, distanceFromTarget, thrustSpeed);
		wallSimpleBuilder.Generate();
		fadeOutList.Add(wallSimpleBuilder.Generate());
		wallSimpleBuilder.Generate();
		fadeOutList.Add(wallSimpleBuilder.Generate());
		wallSimpleBuilder.Generate();
		wallSimpleBuilder.patternThrust(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		fadeOutList.Add(wallSimpleBuilder.Generate());
		// The fade pass uses the LevelProperties values. These are 16 and 0.03 only when Awake saw
		// difficulty 1, and 0 and 0 otherwise.
		if (this.difficulty > 0)
		{
			foreach (GameObject wall in fadeOutList)
			{
				wall.AddComponent<FadeOutAction>().SetProperties(LevelProperties.fadeOutDistance, LevelProperties.transparencySpeed);
			}
		}
		// Runs only after all pieces and fade actions have been created.
		this.SetEndOfTrack();
	}
}
