/*
 * Sets up and builds a shorter level that has no moving obstacles. Awake assigns every
 * LevelProperties field, with track end 100 and lateral teleport already on, then applies
 * difficulty 1 overrides and calls base.Awake. GenerateNext places walls, ground, two portals, a
 * full ramp, a diamond and consecutive slashes in a fixed order. At difficulty above zero it adds
 * a FadeOutAction to each wall kept in its list, and it always finishes with SetEndOfTrack.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrackBuilder4x1 : TrackBuilder
{
	public override void Awake()
	{
		LevelProperties.playerForwardSpeed = 0.14f;
		LevelProperties.playerHorizontalSpeed = 0.13f;
		LevelProperties.gravity = 0.28f;
		LevelProperties.playerSpeedIncreaseRate = 1f;
		// The track ends at z 100 with difficultyDecrease 3, and lateral teleport is enabled even
		// at the base difficulty.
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
		LevelProperties.cameraCenterZDistanceAheadOfPlayer = 4.2f;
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
			// Reassigned to 25 before the multiplication, so the result is 37.5 whatever the
			// earlier assignment held.
			LevelProperties.trackStartLengthEmpty = 25f;
			LevelProperties.difficultyDecrease = 3;
			LevelProperties.difficultyIncludeLateralTeleport = true;
			LevelProperties.trackStartLengthEmpty *= 1.5f;
			LevelProperties.colorChangeSeconds = 4;
			// 4.2 * 1.5 = 6.3.
			LevelProperties.cameraCenterZDistanceAheadOfPlayer *= 1.5f;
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
	/// Unlike the thrust levels, there are no thrust parameters here. Difficulty changes only the
	/// fade pass at the end.
	/// </summary>
	protected override void GenerateNext()
	{
		Diamond diamondBuilder = GetComponent<Diamond>();
		WallSimple wallSimpleBuilder = GetComponent<WallSimple>();
		Portal portalBuilder = GetComponent<Portal>();
		Slash slashBuilder = GetComponent<Slash>();
		List<GameObject> fadeOutList = new List<GameObject>();
		wallSimpleBuilder.Generate(4, false);
		fadeOutList.Add(wallSimpleBuilder.Generate(0, false));
		GetComponent<GroundSimple>().Generate(4);
		// Each Generate call places its piece after the previous one.
		portalBuilder.Generate(1, 3, 3f, -1);
		GetComponent<GroundSimple>().Generate(2);
		wallSimpleBuilder.Generate();
		GetComponent<GroundSimple>().Generate(2);
		// The ramp uses GenerateFull, and a diamond follows it right away.
		GetComponent<Ramp>().GenerateFull();
		diamondBuilder.Generate();
		wallSimpleBuilder.Generate(0, false);
		fadeOutList.Add(wallSimpleBuilder.Generate(4, false));
		wallSimpleBuilder.Generate(0, false);
		// The second portal gets different arguments from the first: 2, 3, 12 and -25 instead of
		// 1, 3, 3 and -1.
		portalBuilder.Generate(2, 3, 12f, -25);
		GetComponent<GroundSimple>().Generate(7);
		wallSimpleBuilder.Generate(4, false);
		fadeOutList.Add(wallSimpleBuilder.Generate(1, false));
		// Two consecutive slashes, then a collected wall built with 4 and a final wall built with
		// 0.
		slashBuilder.GenerateConsecutives(2, false);
		fadeOutList.Add(wallSimpleBuilder.Generate(4, false));
		wallSimpleBuilder.Generate(0, false);
		// Awake sets the fade values to 16 and 0.03 only for difficulty 1, and leaves them at 0
		// and 0 for other values.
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
