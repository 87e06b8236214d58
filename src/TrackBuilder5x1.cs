/*
 * Sets up a slower level and builds its fixed track. Awake writes default values into
 * LevelProperties, overwrites part of them at difficulty 1, then calls base.Awake. GenerateNext
 * chains WallSimple strafe patterns, triangles that follow the player through
 * FollowPlayerOverXAction, a portal and a diamond. It keeps two walls aside for fading on harder
 * settings and ends with SetEndOfTrack.
 */
using UnityEngine;

public class TrackBuilder5x1 : TrackBuilder
{
	
	/****************************************************
	 * AWAKE
	 ****************************************************/
	public override void Awake () 
	{
		
		LevelProperties.playerForwardSpeed = 0.14f;
		LevelProperties.playerHorizontalSpeed = 0.13f;
		LevelProperties.gravity = 0.28f;
		LevelProperties.playerSpeedIncreaseRate = 1f;
		LevelProperties.endOfTrackZ = 100;
		LevelProperties.difficultyDecrease = 3;
		LevelProperties.difficultyIncludeLateralTeleport = true;
		LevelProperties.trackStartLengthEmpty = 29;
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
		LevelProperties.cameraCenterZDistanceAheadOfPlayer = 4.5f;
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
			// At difficulty 1 the speeds and gravity are replaced outright. The three camera
			// distances below are instead scaled from the defaults: 4.5 × 1.4 = 6.3, -5.5 × 1.2 =
			// -6.6 and 10 × 1.2 = 12.
			LevelProperties.playerForwardSpeed = 0.29f;
			LevelProperties.playerHorizontalSpeed = 0.24f;
			LevelProperties.gravity = 0.52f;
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

		// This call comes after all level values are set, so anything base.Awake reads from
		// LevelProperties holds this track's values.
		base.Awake();
		
	}
	
	
	/****************************************************
	 * GENERATE NEXT
	 ****************************************************/
	protected override void GenerateNext()
	{
		
		// Every generator is fetched once from this GameObject and reused across the patterns
		// below.
		Diamond diamond = GetComponent<Diamond>();
		WallSimple wallSimple = GetComponent<WallSimple>();
		Portal portal = GetComponent<Portal>();
		RampDown rampDown = GetComponent<RampDown>();
		GroundSimple groundSimple = GetComponent<GroundSimple>();
		Triangle triangle = GetComponent<Triangle>();
		
		
		// Two walls are added to this list below. They fade only when difficulty is above 0.
		System.Collections.Generic.List<GameObject> fadeOutList = 
			new System.Collections.Generic.List<GameObject>();
		
		// Harder settings raise the follow speed 1.0 to 1.2 and the thrust distance 10 to 15.
		float followPlayerOverXSpeed = 1.0f;
		float thrustAgainstPlayerActionDistance = 10.0f;
		if(difficulty > 0)
		{
			followPlayerOverXSpeed *= 1.2f;
			thrustAgainstPlayerActionDistance *= 1.5f;
		}

		
		// PATTERN 0
		wallSimple.patternStrafe(2, +1, thrustAgainstPlayerActionDistance, this); //parameters: +1 = to the right, -1 = to the left
		// Called between the strafe pattern and the next wall. The value passed is {3} here and
		// {0} in pattern 1.
		SetLastGap(new int[] {3});
		wallSimple.Generate(3);
		groundSimple.Generate(2);
		
		// PATTERN 1
		wallSimple.patternStrafe(1, -1, thrustAgainstPlayerActionDistance, this); //parameters: +1 = to the right, -1 = to the left
		SetLastGap(new int[] {0});
		// Generate returns the wall it created, so the wall can be stored for fading in the same
		// expression.
		fadeOutList.Add(wallSimple.Generate(2));
		groundSimple.Generate(4);
		
		// PATTERN 2
		wallSimple.patternStrafeAlternate2(thrustAgainstPlayerActionDistance, this);
		// The follow range stays 20 on both settings; only the follow speed scales.
		triangle.Generate().AddComponent<FollowPlayerOverXAction>().
			SetProperties(20, followPlayerOverXSpeed);
		wallSimple.Generate(1);
		groundSimple.Generate(2);
		
		// PATTERN 3
		wallSimple.patternStrafe(2, -1, thrustAgainstPlayerActionDistance, this);
		fadeOutList.Add(wallSimple.Generate(3));
		groundSimple.Generate();
		rampDown.Generate(2);
		
		// PATTERN 4
		wallSimple.patternStrafeAlternate3(thrustAgainstPlayerActionDistance + 2, this);
		// The strafe distance passed just above is 2 more than in the other patterns: 12 normally,
		// or 17 on harder settings.
		groundSimple.Generate(5);
		
		// PATTERN 5
		triangle.Generate().AddComponent<FollowPlayerOverXAction>().
			SetProperties(20, followPlayerOverXSpeed);
		portal.Generate(10,3); 
		diamond.Generate();
		
		//2nd triangle
		triangle.Generate().AddComponent<FollowPlayerOverXAction>().
			SetProperties(20, followPlayerOverXSpeed);

		
		// ADD FADE OUT FOR DIFFICULTY 1
		if(difficulty > 0)
		{
			// Runs after all pieces exist, using the fadeOutDistance and transparencySpeed written
			// in Awake (16 and 0.03 at difficulty 1).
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
