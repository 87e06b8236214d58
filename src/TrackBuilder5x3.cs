/*
 * Sets up a level and builds its fixed track, built mostly from full-wall strafes and thrust
 * patterns. Awake writes the defaults into LevelProperties, overwrites part of them at difficulty
 * 1, then calls base.Awake. GenerateNext feeds shared strafe, thrust and follow values into
 * WallSimple, Slash, Pyramid and Triangle patterns, most of them chosen at random between 1 and 2.
 * It keeps five walls aside for fading on harder settings and ends with SetEndOfTrack.
 */
using UnityEngine;

public class TrackBuilder5x3 : TrackBuilder
{
	
	/****************************************************
	 * AWAKE
	 ****************************************************/
	public override void Awake () 
	{
		
		LevelProperties.playerForwardSpeed = 0.17f;
		LevelProperties.playerHorizontalSpeed = 0.17f;
		LevelProperties.gravity = 0.31f;
		LevelProperties.playerSpeedIncreaseRate = 1f;
		LevelProperties.endOfTrackZ = 100;
		// difficultyDecrease is 2 here, where the other tracks use 3.
		LevelProperties.difficultyDecrease = 2;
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
			// At difficulty 1 the speeds and gravity are replaced outright, while the camera
			// distances are scaled from the defaults: 5 × 1.4 = 7, -5.5 × 1.2 = -6.6 and 10 × 1.2
			// = 12.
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

		// This call comes after every LevelProperties value is written, so anything base.Awake
		// reads already holds this track's settings.
		base.Awake();
		
	}
	
	
	/****************************************************
	 * GENERATE NEXT
	 ****************************************************/
	protected override void GenerateNext()
	{
		
		// The generators are fetched once from this GameObject and reused. The call order below
		// sets the order in which pieces are generated.
		WallSimple wallSimple = GetComponent<WallSimple>();
		Portal portal = GetComponent<Portal>();
		Slash slash = GetComponent<Slash>();
		RampDown rampDown = GetComponent<RampDown>();
		GroundSimple groundSimple = GetComponent<GroundSimple>();
		Triangle triangle = GetComponent<Triangle>();
		Pyramid pyramid = GetComponent<Pyramid>();
		
		// Five walls are added to this list below. They fade only when difficulty is above 0.
		System.Collections.Generic.List<GameObject> fadeOutList = 
			new System.Collections.Generic.List<GameObject>();
		
		// Harder settings give follow speed 1.2 × 1.2 = 1.44, thrust distance 16.5 and target
		// distance 7.5; speed stays 0.08.
		float followPlayerOverXSpeed = 1.2f;
		float thrustAgainstPlayerActionDistance = 11.0f;
		float thrustAgainstPlayerActionTargetDistance = 5;
		float thrustAgainstPlayerActionSpeed = 0.08f;
		if(difficulty > 0)
		{
			followPlayerOverXSpeed *= 1.2f;
			thrustAgainstPlayerActionDistance *= 1.5f;
			thrustAgainstPlayerActionTargetDistance *= 1.5f;
		}

		// PATTERN 0
		wallSimple.patternFullWallStrafe(thrustAgainstPlayerActionDistance, 1, this);
		
		wallSimple.Generate(2);
		
		// PATTERN 1
		wallSimple.patternFullWallStrafe(thrustAgainstPlayerActionDistance, 1, this);
		
		wallSimple.patternFullWallStrafe(thrustAgainstPlayerActionDistance, -1, this);
		
		fadeOutList.Add(wallSimple.Generate(1));
		fadeOutList.Add(wallSimple.Generate(2));
		
		// The pyramid follow value is fixed (3.5 here, 3 in pattern 4) and does not scale with
		// difficulty.
		pyramid.patternFollow(3.5f, this);
		groundSimple.Generate(10);
		
		// PATTERN 2
		fadeOutList.Add(wallSimple.Generate(2));
		
		pyramid.patternFollow(3.5f, this);
		groundSimple.Generate(4);
		
		// slash.patternThrust receives all three thrust values. On harder settings these are 16.5,
		// 7.5 and 0.08.
		slash.patternThrust(2, thrustAgainstPlayerActionDistance,
		                    thrustAgainstPlayerActionTargetDistance,
		                    thrustAgainstPlayerActionSpeed, this);
		
		groundSimple.Generate(3);
		rampDown.Generate(2);
		
		// PATTERN 3
		groundSimple.Generate(2);
		wallSimple.patternFullWallStrafe(thrustAgainstPlayerActionDistance, 1, this);
		
		groundSimple.Generate(2);
		wallSimple.patternFullWallStrafe(thrustAgainstPlayerActionDistance, -1, this);
		
		groundSimple.Generate(2);
		// WallSimple.patternThrust takes no builder argument, unlike slash.patternThrust and the
		// strafe patterns.
		wallSimple.patternThrust(3, thrustAgainstPlayerActionDistance,
		                         thrustAgainstPlayerActionTargetDistance,
		                         thrustAgainstPlayerActionSpeed);
		
		// PATTERN 4
		portal.Generate(1, 1);
		wallSimple.Generate(2);
		
		fadeOutList.Add(wallSimple.Generate());
		pyramid.patternFollow(3, this);
		
		wallSimple.Generate();
		// Each Random.Range(1, 3) call picks 1 or 2 on its own, so consecutive thrust patterns can
		// differ.
		wallSimple.patternThrust(Random.Range(1, 3), thrustAgainstPlayerActionDistance,
		                         thrustAgainstPlayerActionTargetDistance,
		                         thrustAgainstPlayerActionSpeed);
		wallSimple.Generate();
		wallSimple.patternThrust(Random.Range(1, 3), thrustAgainstPlayerActionDistance,
		                         thrustAgainstPlayerActionTargetDistance,
		                         thrustAgainstPlayerActionSpeed);
		wallSimple.patternThrust(Random.Range(1, 3), thrustAgainstPlayerActionDistance,
		                         thrustAgainstPlayerActionTargetDistance,
		                         thrustAgainstPlayerActionSpeed);
		wallSimple.Generate();
		wallSimple.patternFullWallStrafe(thrustAgainstPlayerActionDistance, 1, this);
		
		groundSimple.Generate(6);
		// Triangle's patternFollow takes only the follow speed: 1.2 normally, or 1.44 on harder
		// settings.
		triangle.patternFollow(followPlayerOverXSpeed);
		
		rampDown.Generate(1);
		
		// PATTERN 5
		portal.Generate(5, -10);
		groundSimple.Generate(2);
		// Walls built with the array {1, 3} alternate with thrust patterns in this stretch.
		wallSimple.Generate(new int[]{1, 3});
		wallSimple.patternThrust(2, thrustAgainstPlayerActionDistance, thrustAgainstPlayerActionTargetDistance, thrustAgainstPlayerActionSpeed);
		wallSimple.Generate(new int[]{1, 3});
		wallSimple.patternThrust(Random.Range(1, 3), thrustAgainstPlayerActionDistance, thrustAgainstPlayerActionTargetDistance, thrustAgainstPlayerActionSpeed);
		
		wallSimple.Generate();
		wallSimple.patternThrust(Random.Range(1, 3), thrustAgainstPlayerActionDistance,
		                         thrustAgainstPlayerActionTargetDistance,
		                         thrustAgainstPlayerActionSpeed);
		fadeOutList.Add(wallSimple.Generate());
		wallSimple.patternThrust(Random.Range(1, 3), thrustAgainstPlayerActionDistance,
		                         thrustAgainstPlayerActionTargetDistance,
		                         thrustAgainstPlayerActionSpeed);
		wallSimple.patternThrust(Random.Range(1, 3), thrustAgainstPlayerActionDistance,
		                         thrustAgainstPlayerActionTargetDistance,
		                         thrustAgainstPlayerActionSpeed);
		wallSimple.Generate();
		wallSimple.patternThrust(Random.Range(1, 3), thrustAgainstPlayerActionDistance,
		                         thrustAgainstPlayerActionTargetDistance,
		                         thrustAgainstPlayerActionSpeed);
		
		rampDown.Generate(1);
		
		// The strafe directions run 1, -1, 1 with plain walls or thrust patterns between them.
		// Each count is 1 or 2.
		wallSimple.patternStrafe(Random.Range(1, 3), 1, thrustAgainstPlayerActionDistance, this);
		wallSimple.Generate();
		wallSimple.patternStrafe(Random.Range(1, 3), -1, thrustAgainstPlayerActionDistance, this);
		wallSimple.patternThrust(Random.Range(1, 3), thrustAgainstPlayerActionDistance,
		                         thrustAgainstPlayerActionTargetDistance,
		                         thrustAgainstPlayerActionSpeed);
		wallSimple.patternStrafe(Random.Range(1, 3), 1, thrustAgainstPlayerActionDistance, this);
		wallSimple.patternThrust(Random.Range(1, 3), thrustAgainstPlayerActionDistance,
		                         thrustAgainstPlayerActionTargetDistance,
		                         thrustAgainstPlayerActionSpeed);
		wallSimple.Generate();
		
		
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
