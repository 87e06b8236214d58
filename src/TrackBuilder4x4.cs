/*
 * Sets up one level and builds its fixed run of track pieces. Awake writes this level's speed,
 * camera, music and fade values into the shared LevelProperties, replaces some of them when
 * difficulty is 1, and only then calls base.Awake. GenerateNext gets the piece generators from the
 * same GameObject and calls them in a fixed order. It adds ThrustAgainstPlayerAction to chosen
 * walls and slashes, keeps some walls aside for fading, and ends with SetEndOfTrack. The
 * LevelProperties.difficultyIncludeLateralTeleport flag is switched on and off between groups of
 * pieces, so each group is built under the value assigned last.
 */
using UnityEngine;

public class TrackBuilder4x4 : TrackBuilder
{

	/****************************************************
	 * AWAKE
	 ****************************************************/
	public override void Awake () 
	{

		// Each listed value is first given this level's default, and the difficulty block below
		// then overwrites part of them. A value that is not listed here keeps whatever
		// LevelProperties already held.
		LevelProperties.playerForwardSpeed = 0.17f;
		LevelProperties.playerHorizontalSpeed = 0.17f;
		LevelProperties.gravity = 0.31f;
		LevelProperties.playerSpeedIncreaseRate = 1f;
		LevelProperties.endOfTrackZ = 100;
		LevelProperties.difficultyDecrease = 3;
		LevelProperties.difficultyIncludeLateralTeleport = true;
		LevelProperties.trackStartLengthEmpty = 25;
		LevelProperties.viewDistance = 29;
		LevelProperties.globalFadeOutDistance = 17;
		LevelProperties.globalFadeOutSpeed = 0;
		LevelProperties.colorChangeSeconds = 5;
		LevelProperties.currentMusicName = "music3";
		LevelProperties.currentMusicVolume = 1f;
		LevelProperties.cameraLookAtType = 1;
		LevelProperties.cameraCenterXDamping = 0.15f;
		LevelProperties.cameraCenterYDamping = 1f;
		LevelProperties.cameraCenterZDamping = 5f;
		LevelProperties.cameraCenterZDistanceAheadOfPlayer = 5;
		LevelProperties.mainCameraYDamping = 0.5f;
		LevelProperties.mainCameraHeightDistance = 10;
		LevelProperties.mainCameraDistanceFromCenter = -5.5f;
		LevelProperties.cameraRotationType = 1;
		LevelProperties.cameraRotationSpeedHorizontalAxis = 5;
		LevelProperties.cameraRotationHorizontalRightMaxAngle = 345;
		LevelProperties.cameraRotationHorizontalLeftMaxAngle = 15;
		LevelProperties.cameraRotationSpeedVerticalAxis = 10;
		LevelProperties.cameraRotationVerticalRightMaxAngle = 330;
		LevelProperties.cameraRotationVerticalLeftMaxAngle = 30;
		LevelProperties.cameraRotationChangeMinSeconds = 4;
		LevelProperties.cameraRotationChangeMaxSeconds = 6;
		LevelProperties.fadeOutDistance = 0;
		LevelProperties.transparencySpeed = 0f;
		
		
		//OVERWRITE FOR DIFFICULTY 1
		if(difficulty == 1)
		{
			LevelProperties.playerForwardSpeed = 0.275f;
			LevelProperties.playerHorizontalSpeed = 0.23f;
			LevelProperties.gravity = 0.5f;
			// The value is set to 25 and then multiplied on the next lines, so the empty start
			// becomes 25 × 1.5 = 37.5 whatever the default above was.
			LevelProperties.trackStartLengthEmpty = 25;
			LevelProperties.difficultyDecrease = 2;
			LevelProperties.difficultyIncludeLateralTeleport = true;
			LevelProperties.trackStartLengthEmpty *= 1.5f;
			LevelProperties.colorChangeSeconds = 4;
			// These three lines multiply the defaults set above, so the base block must run first.
			// The results are 5 × 1.2 = 6, -5.5 × 1.2 = -6.6 and a height of 10 × 1.2 = 12.
			LevelProperties.cameraCenterZDistanceAheadOfPlayer *= 1.2f;
			LevelProperties.mainCameraDistanceFromCenter *= 1.2f;
			LevelProperties.mainCameraHeightDistance *= 1.2f;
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

		// This call comes after every level value has been written, so anything base.Awake reads
		// from LevelProperties already holds this track's settings.
		base.Awake();

	}


	/****************************************************
	 * GENERATE NEXT
	 ****************************************************/
	protected override void GenerateNext()
	{
	
		// The generators are looked up once on this GameObject and reused. The order of the calls
		// below is the order in which the pieces are generated.
		WallSimple wallSimple = GetComponent<WallSimple>();
		Portal portal = GetComponent<Portal>();
		Slash slash = GetComponent<Slash>();
		
		GameObject item;
		// Holds walls that get a FadeOutAction only after the whole track is generated, and only
		// when difficulty is above 0.
		System.Collections.Generic.List<GameObject> fadeOutList = 
			new System.Collections.Generic.List<GameObject>();
		
		float thrustAgainstPlayerActionDistance = 10.0f;
		float thrustAgainstPlayerActionTargetDistance = 4.0f;
		float thrustAgainstPlayerActionSpeed = 0.033f;
		// Thrust grows by 1.5 on harder settings: distance 10 becomes 15, target distance 4 becomes 6,
		// speed 0.033 becomes 0.0495.
		if(difficulty > 0)
		{
			thrustAgainstPlayerActionDistance *= 1.5f;
			thrustAgainstPlayerActionTargetDistance *= 1.5f;
			thrustAgainstPlayerActionSpeed *= 1.5f;
		}

		// PATTERN 0
		GetComponent<RampDown>().Generate(2);
		wallSimple.Generate(0);
		wallSimple.Generate(4);
		
		// PATTERN 1
		GetComponent<Diamond>().Generate();
		wallSimple.Generate(0);
		wallSimple.Generate(4);
		wallSimple.Generate(0);
		
		// PATTERN 2
		wallSimple.Generate(new int[] {1, 3});
		// Generate returns the GameObject it created, so the thrust behaviour is attached to this
		// wall alone and not to the wall generated before it.
		item = wallSimple.Generate(new int[] {2});
		item.AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(thrustAgainstPlayerActionDistance,
			              thrustAgainstPlayerActionTargetDistance,
			              thrustAgainstPlayerActionSpeed);
		
		// PATTERN 3
		wallSimple.Generate(new int[] {1, 3});
		item = wallSimple.Generate(new int[] {0, 4});
		item.AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(thrustAgainstPlayerActionDistance,
			              thrustAgainstPlayerActionTargetDistance,
			              thrustAgainstPlayerActionSpeed);
		
		// PATTERN 4
		wallSimple.Generate(2);
		item = wallSimple.Generate(new int[] {1, 3});
		item.AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(thrustAgainstPlayerActionDistance,
			              thrustAgainstPlayerActionTargetDistance,
			              thrustAgainstPlayerActionSpeed);
		
		// PATTERN 5
		GetComponent<GroundSimple>().Generate(1);
		GetComponent<Ramp>().Generate(new int[] {0, 2, 4});
		
		wallSimple.Generate(0);
		// The int overload of Random.Range leaves out its upper bound, so this call picks 1 or 2.
		item = wallSimple.Generate(Random.Range(1, 3));
		item.AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(thrustAgainstPlayerActionDistance,
			              thrustAgainstPlayerActionTargetDistance,
			              thrustAgainstPlayerActionSpeed);
		wallSimple.Generate(2);
		
		// PATTERN 6
		portal.Generate(3, -3);
		
		// PATTERN 7
		GetComponent<Ramp>().GenerateFull();
		GetComponent<GroundSimple>().Generate(3);
		
		// PATTERN 8
		portal.Generate(-2, 7);
		GetComponent<GroundSimple>().Generate(3);
		GetComponent<RampDown>().Generate(3);
		
		// Turned off here and assigned again further down. Every generator call after this line
		// sees false until the next assignment.
		LevelProperties.difficultyIncludeLateralTeleport = false;
		
		// PATTERN 9
		item = wallSimple.Generate(3);
		item.AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(thrustAgainstPlayerActionDistance,
				              thrustAgainstPlayerActionTargetDistance,
				              thrustAgainstPlayerActionSpeed);

		wallSimple.Generate();
		wallSimple.Generate();
		wallSimple.Generate();
		
		// PATTERN 10
		slash.GenerateConsecutives(2, false);

		// PATTERN 11
		GetComponent<GroundSimple>().Generate(1);
		GetComponent<Ramp>().Generate(2);

		MovePivot(13, -13);
		
		// PATTERN 12
		GetComponent<GroundSimple>().Generate(6);
		
		// Thrust distance here is a fixed 6 and does not scale with difficulty, unlike the target
		// distance and speed.
		item = GetComponent<Slash>().Generate(true);
		item.AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(6,
			              thrustAgainstPlayerActionTargetDistance,
			              thrustAgainstPlayerActionSpeed);
		
		item = GetComponent<Slash>().Generate(false, true);
		item.AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(6,
			              thrustAgainstPlayerActionTargetDistance,
			              thrustAgainstPlayerActionSpeed);
		
		item = GetComponent<Slash>().Generate(true, true);
		item.AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(6,
			              thrustAgainstPlayerActionTargetDistance,
			              thrustAgainstPlayerActionSpeed);
		
		// PATTERN 13
		portal.Generate(12, -10);
		GetComponent<GroundSimple>().Generate(4);
		
		LevelProperties.difficultyIncludeLateralTeleport = true;
		
		// PATTERN 15
		wallSimple.Generate(0);
		wallSimple.Generate(4);
		wallSimple.Generate(0);
		
		LevelProperties.difficultyIncludeLateralTeleport = false;
		
		// PATTERN 16
		portal.Generate(12, -10);
		GetComponent<GroundSimple>().Generate(2);

		
		wallSimple.Generate();
		// Only this second wall is kept for fading. The wall generated just before it never gets a
		// FadeOutAction.
		fadeOutList.Add(wallSimple.Generate());
		
		// PATTERN 17
		portal.Generate(12, -10);
		GetComponent<GroundSimple>().Generate(4);
		
		LevelProperties.difficultyIncludeLateralTeleport = false;
		
		
		wallSimple.Generate();
		// Each of these calls picks 1 or 2 on its own, so walls in a row can repeat the same value
		// or differ.
		item = wallSimple.Generate(Random.Range(1, 3));
		item.AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(thrustAgainstPlayerActionDistance,
				              thrustAgainstPlayerActionTargetDistance,
				              thrustAgainstPlayerActionSpeed);

		fadeOutList.Add(wallSimple.Generate());
		
		item = wallSimple.Generate(Random.Range(1, 3));
		item.AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(thrustAgainstPlayerActionDistance,
				              thrustAgainstPlayerActionTargetDistance,
				              thrustAgainstPlayerActionSpeed);

		item = wallSimple.Generate(Random.Range(1, 3));
		item.AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(thrustAgainstPlayerActionDistance,
				              thrustAgainstPlayerActionTargetDistance,
				              thrustAgainstPlayerActionSpeed);

		wallSimple.Generate();
		
		item = wallSimple.Generate(Random.Range(1, 3));
		item.AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(thrustAgainstPlayerActionDistance,
				              thrustAgainstPlayerActionTargetDistance,
				              thrustAgainstPlayerActionSpeed);

		LevelProperties.difficultyIncludeLateralTeleport = true;
		
		wallSimple.Generate(0);
		wallSimple.Generate(4);
		
		wallSimple.Generate(4);
		// This is the third and last wall added to the fade list.
		fadeOutList.Add(wallSimple.Generate(0));
		
		// Generation ends with the flag set to false. Awake sets it back to true the next time it
		// runs.
		LevelProperties.difficultyIncludeLateralTeleport = false;
		
		
		// ADD FADE OUT FOR DIFFICULTY 1
		if(difficulty > 0)
		{
			// Uses the fade values written in Awake: 16 and 0.03 at difficulty 1.
			foreach(var gameObj in fadeOutList)
			{
				gameObj.AddComponent<FadeOutAction>().
					SetProperties(LevelProperties.fadeOutDistance, 
					              LevelProperties.transparencySpeed);
			}
		}

		
		// END OF TRACK
		SetEndOfTrack();
	
	}
	
}
