/*
 * Sets up a level and builds its fixed track. Awake writes the defaults into LevelProperties,
 * overwrites part of them at difficulty 1, then calls base.Awake. GenerateNext mixes strafe
 * patterns, walls that get StrafeAction or ThrustAgainstPlayerAction, slash patterns, portals with
 * random arguments and triangles that follow the player. It keeps three walls aside for fading on
 * harder settings and ends with SetEndOfTrack.
 */
using UnityEngine;

public class TrackBuilder5x2 : TrackBuilder
{
	
	/****************************************************
	 * AWAKE
	 ****************************************************/
	public override void Awake () 
	{
		
		LevelProperties.playerForwardSpeed = 0.15f;
		LevelProperties.playerHorizontalSpeed = 0.14f;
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
		LevelProperties.currentMusicName = "music2";
		LevelProperties.currentMusicVolume = 1f;
		LevelProperties.cameraLookAtType = 0;
		LevelProperties.cameraCenterXDamping = 0.15f;
		LevelProperties.cameraCenterYDamping = 1f;
		LevelProperties.cameraCenterZDamping = 5f;
		LevelProperties.cameraCenterZDistanceAheadOfPlayer = 5;
		LevelProperties.mainCameraYDamping = 0.5f;
		LevelProperties.mainCameraHeightDistance = 10;
		LevelProperties.mainCameraDistanceFromCenter = -5.5f;
		LevelProperties.cameraRotationType = 0;
		LevelProperties.cameraRotationSpeedHorizontalAxis = 6;
		LevelProperties.cameraRotationHorizontalRightMaxAngle = 290;
		LevelProperties.cameraRotationHorizontalLeftMaxAngle = 70;
		LevelProperties.cameraRotationSpeedVerticalAxis = 2;
		LevelProperties.cameraRotationVerticalRightMaxAngle = 330;
		LevelProperties.cameraRotationVerticalLeftMaxAngle = 30;
		LevelProperties.cameraRotationChangeMinSeconds = 4;
		LevelProperties.cameraRotationChangeMaxSeconds = 6;
		LevelProperties.fadeOutDistance = 0;
		LevelProperties.transparencySpeed = 0f;
		
		
		//OVERWRITE FOR DIFFICULTY 1
		if(difficulty == 1)
		{
			// At difficulty 1 the speeds, gravity and start length are replaced outright. The
			// camera distances are scaled from the defaults: 5 × 1.4 = 7, -5.5 × 1.2 = -6.6 and 10
			// × 1.2 = 12.
			LevelProperties.playerForwardSpeed = 0.29f;
			LevelProperties.playerHorizontalSpeed = 0.24f;
			LevelProperties.gravity = 0.49f;
			LevelProperties.trackStartLengthEmpty = 35;
			LevelProperties.colorChangeSeconds = 4;
			LevelProperties.cameraCenterZDistanceAheadOfPlayer *= 1.4f;
			LevelProperties.mainCameraDistanceFromCenter *= 1.2f;
			LevelProperties.mainCameraHeightDistance *= 1.2f;
			LevelProperties.cameraRotationSpeedHorizontalAxis = 5;
			LevelProperties.cameraRotationHorizontalRightMaxAngle = 330;
			LevelProperties.cameraRotationHorizontalLeftMaxAngle = 30;
			LevelProperties.cameraRotationSpeedVerticalAxis = 8;
			LevelProperties.cameraRotationVerticalRightMaxAngle = 320;
			LevelProperties.cameraRotationVerticalLeftMaxAngle = 40;
			LevelProperties.cameraRotationChangeMinSeconds = 3;
			LevelProperties.cameraRotationChangeMaxSeconds = 5;
			LevelProperties.fadeOutDistance = 16;
			LevelProperties.transparencySpeed = 0.03f;
		}

		// This call comes after all level values are written, so anything base.Awake reads from
		// LevelProperties is already this track's value.
		base.Awake();
		
	}
	
	
	/****************************************************
	 * GENERATE NEXT
	 ****************************************************/
	protected override void GenerateNext()
	{
		
		WallSimple wallSimple = GetComponent<WallSimple>();
		Portal portal = GetComponent<Portal>();
		Ramp ramp = GetComponent<Ramp>();
		RampDown rampDown = GetComponent<RampDown>();
		GroundSimple groundSimple = GetComponent<GroundSimple>();
		Triangle triangle = GetComponent<Triangle>();
		Slash slash = GetComponent<Slash>();
		
		// Three walls are added to this list below. They fade only when difficulty is above 0.
		System.Collections.Generic.List<GameObject> fadeOutList = 
			new System.Collections.Generic.List<GameObject>();
		
		// Only follow speed and thrust distance scale on harder settings; target distance 5 and
		// speed 0.08 stay fixed.
		float followPlayerOverXSpeed = 1.0f;
		float thrustAgainstPlayerActionDistance = 10.0f;
		float thrustAgainstPlayerActionTargetDistance = 5.0f;
		float thrustAgainstPlayerActionSpeed = 0.08f;
		if(difficulty > 0)
		{
			followPlayerOverXSpeed *= 1.2f;
			thrustAgainstPlayerActionDistance *= 1.5f;
		}

		
		// PATTERN 0
		wallSimple.patternStrafe(3, -1, thrustAgainstPlayerActionDistance, this); //parameters: +1 = to the right, -1 = to the left
		// This second strafe uses +1, the opposite direction to the -1 strafe just before it.
		wallSimple.patternStrafe(2, +1, thrustAgainstPlayerActionDistance, this);
		fadeOutList.Add(wallSimple.Generate(1));
		rampDown.Generate(2);
		
		// PATTERN 1
		wallSimple.patternStrafeAlternate3(thrustAgainstPlayerActionDistance + 2, this);
		rampDown.Generate(1);
		triangle.Generate().AddComponent<FollowPlayerOverXAction>().
			SetProperties(20, followPlayerOverXSpeed);
		
		// Each StrafeAction gets a direction, a distance and a speed of 0.05. Across these three
		// walls the direction runs 1, 1, -1.
		wallSimple.Generate(2).AddComponent<StrafeAction>().
			SetProperties(1, thrustAgainstPlayerActionDistance, 0.05f);
		groundSimple.Generate(4);
		
		// This wall and the next use a distance 5 larger than the first: 15 normally, or 20 on
		// harder settings.
		wallSimple.Generate(1, true).AddComponent<StrafeAction>().
			SetProperties(1, thrustAgainstPlayerActionDistance + 5 , 0.05f);
		groundSimple.Generate(4);
		
		wallSimple.Generate(2, true).AddComponent<StrafeAction>().
			SetProperties(-1, thrustAgainstPlayerActionDistance + 5, 0.05f);
		groundSimple.Generate(4);
		
		wallSimple.Generate(0);
		fadeOutList.Add(wallSimple.Generate(4));
		wallSimple.Generate(2);
		
		// PATTERN 2
		portal.Generate(Random.Range(1, 3), Random.Range(0,4), 10, 3);
		groundSimple.Generate(4);
		ramp.Generate(3);
		
		MovePivot(4, 0);
		
		// PATTERN 3
		groundSimple.Generate(6);
		
		wallSimple.Generate();
		wallSimple.Generate(3);
		
		groundSimple.Generate(2);
		
		wallSimple.patternStrafeAlternate2(thrustAgainstPlayerActionDistance, this);
		
		fadeOutList.Add(wallSimple.Generate());
		groundSimple.Generate(1);
		
		// PATTERN 4
		slash.patternStrafe(1, true, thrustAgainstPlayerActionDistance, 0.1f);
		slash.patternStrafe(-1, false, thrustAgainstPlayerActionDistance, 0.1f);
		
		wallSimple.patternStrafeAlternate2(thrustAgainstPlayerActionDistance, this);
		// Each random pick here is 1 or 2. From here the walls alternate StrafeAction directions
		// -1, 1, -1, 1, with a thrust wall between each pair.
		wallSimple.Generate(Random.Range(1, 3)).AddComponent<StrafeAction>().
			SetProperties(-1, thrustAgainstPlayerActionDistance, 0.05f);
		groundSimple.Generate(2);
		wallSimple.Generate().AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(thrustAgainstPlayerActionDistance, thrustAgainstPlayerActionTargetDistance, thrustAgainstPlayerActionSpeed);
		groundSimple.Generate(2);
		
		wallSimple.Generate(Random.Range(1, 3)).AddComponent<StrafeAction>().
			SetProperties(1, thrustAgainstPlayerActionDistance, 0.05f);
		groundSimple.Generate(2);
		wallSimple.Generate().AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(thrustAgainstPlayerActionDistance, thrustAgainstPlayerActionTargetDistance, thrustAgainstPlayerActionSpeed);
		groundSimple.Generate(2);
		
		wallSimple.Generate(Random.Range(1, 3)).AddComponent<StrafeAction>().
			SetProperties(-1, thrustAgainstPlayerActionDistance, 0.05f);
		groundSimple.Generate(2);
		wallSimple.Generate().AddComponent<ThrustAgainstPlayerAction>().
			SetProperties(thrustAgainstPlayerActionDistance, thrustAgainstPlayerActionTargetDistance, thrustAgainstPlayerActionSpeed);
		groundSimple.Generate(2);
		
		wallSimple.Generate(Random.Range(1, 3)).AddComponent<StrafeAction>().
			SetProperties(1, thrustAgainstPlayerActionDistance, 0.05f);
		groundSimple.Generate(1);
		
		// The pattern closes with slash.patternThrust. It receives all three thrust values plus
		// this builder, so only its distance changes with difficulty.
		slash.patternThrust(2, thrustAgainstPlayerActionDistance,
		                    thrustAgainstPlayerActionTargetDistance, thrustAgainstPlayerActionSpeed, this);
		
		// PATTERN 5
		
		portal.Generate(Random.Range(1, 3), Random.Range(0,4), 10, -10);
		groundSimple.Generate(2);
		
		triangle.Generate().AddComponent<FollowPlayerOverXAction>().
			SetProperties(20, followPlayerOverXSpeed);
		ramp.Generate(3);
		
		MovePivot(6, -2);
		
		// PATTERN 6
		groundSimple.Generate(8);
		
		triangle.Generate().AddComponent<FollowPlayerOverXAction>().
			SetProperties(20, followPlayerOverXSpeed);
		triangle.Generate().AddComponent<FollowPlayerOverXAction>().
			SetProperties(20, followPlayerOverXSpeed);
		
		
		// ADD FADE OUT FOR DIFFICULTY 1
		if(difficulty > 0)
		{
			// Fade is added only on harder settings and only to the walls collected in
			// fadeOutList.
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
