/*
 * Defines a fixed level built in GenerateNext rather than PreTrackGeneration. Awake writes the
 * base LevelProperties, overrides part of them for difficulty 1 and calls base.Awake. Each
 * GenerateNext call lays twelve WallSimple pieces interleaved with two RampDowns, two Ramps and
 * two ground runs, and ends on a Diamond. At any positive difficulty it gives three of the walls a
 * FadeOutAction, then calls SetEndOfTrack.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackBuilder1x4 : TrackBuilder
{
    public override void Awake()
    {
        LevelProperties.playerForwardSpeed = 0.14f;
        LevelProperties.playerHorizontalSpeed = 0.14f;
        LevelProperties.gravity = 0.24f;

        LevelProperties.playerSpeedIncreaseRate = 1.0f;
        LevelProperties.endOfTrackZ = 100f;
        LevelProperties.difficultyDecrease = 2;
        LevelProperties.difficultyIncludeLateralTeleport = false;

        LevelProperties.trackStartLengthEmpty = 20f;
        LevelProperties.viewDistance = 32;
        LevelProperties.globalFadeOutDistance = 17f;
        LevelProperties.globalFadeOutSpeed = 0f;
        LevelProperties.colorChangeSeconds = 5;
        LevelProperties.currentMusicName = "music3";
        LevelProperties.currentMusicVolume = 1f;

        // camera settings
        LevelProperties.cameraLookAtType = 0;
        // Horizontal damping is 0 here, unlike the 0.15 and 0.2 of the other short fixed levels.
        LevelProperties.cameraCenterXDamping = 0f;
        LevelProperties.cameraCenterYDamping = 1f;
        LevelProperties.cameraCenterZDamping = 5f;
        LevelProperties.cameraCenterZDistanceAheadOfPlayer = 3.5f;
        LevelProperties.mainCameraYDamping = 1f;
        LevelProperties.mainCameraHeightDistance = 8f;
        LevelProperties.mainCameraDistanceFromCenter = -5.5f;

        LevelProperties.cameraRotationType = 1;
        LevelProperties.cameraRotationSpeedHorizontalAxis = 5f;
        LevelProperties.cameraRotationHorizontalRightMaxAngle = 355;
        LevelProperties.cameraRotationHorizontalLeftMaxAngle = 5;
        LevelProperties.cameraRotationSpeedVerticalAxis = 0f;
        LevelProperties.cameraRotationVerticalRightMaxAngle = 0;
        LevelProperties.cameraRotationVerticalLeftMaxAngle = 0;
        LevelProperties.cameraRotationChangeMinSeconds = 4;
        LevelProperties.cameraRotationChangeMaxSeconds = 4;

        LevelProperties.fadeOutDistance = 0f;
        LevelProperties.transparencySpeed = 0f;

        // This block applies at difficulty 1 only. The multiplied fields use the values above:
        // start length 20 × 1.5 = 30, look-ahead 3.5 × 1.5 = 5.25, camera distance -5.5 × 1.2 =
        // -6.6, height 8 × 1.2 = 9.6.
        if (difficulty == 1)
        {
            LevelProperties.playerForwardSpeed = 0.23f;
            LevelProperties.playerHorizontalSpeed = 0.20f;
            LevelProperties.gravity = 0.42f;
            // Difficulty 1 raises difficultyDecrease from 2 to 3, where the other fixed levels set
            // 2.
            LevelProperties.difficultyDecrease = 3;
            LevelProperties.difficultyIncludeLateralTeleport = true;
            LevelProperties.trackStartLengthEmpty *= 1.5f;
            LevelProperties.colorChangeSeconds = 4;
            LevelProperties.cameraCenterZDistanceAheadOfPlayer *= 1.5f;
            LevelProperties.mainCameraDistanceFromCenter *= 1.2f;
            LevelProperties.mainCameraHeightDistance *= 1.2f;
            LevelProperties.cameraRotationType = 1;
            LevelProperties.cameraRotationSpeedHorizontalAxis = 5.0f;
            LevelProperties.cameraRotationHorizontalRightMaxAngle = 330;
            LevelProperties.cameraRotationHorizontalLeftMaxAngle = 30;
            LevelProperties.cameraRotationSpeedVerticalAxis = 6f;
            LevelProperties.cameraRotationVerticalRightMaxAngle = 300;
            LevelProperties.cameraRotationVerticalLeftMaxAngle = 60;
            LevelProperties.cameraRotationChangeMinSeconds = 3;
            LevelProperties.cameraRotationChangeMaxSeconds = 5;
            LevelProperties.fadeOutDistance = 16;
            LevelProperties.transparencySpeed = 0.02f;
        }

        // after call awake generating points
        base.Awake();
    }

    protected override void GenerateNext()
    {
        // A fresh list is made on each call, so only walls from this call receive a FadeOutAction.
        List<GameObject> walls = new List<GameObject>();

        // First block of walls and a RampDown; the third wall is kept for fading.
        GetComponent<WallSimple>().Generate();
        GetComponent<WallSimple>().Generate();
        walls.Add(GetComponent<WallSimple>().Generate());
        GetComponent<RampDown>().Generate(3);
        GetComponent<WallSimple>().Generate();
        
        // The wall kept here is the first of the second block.
        walls.Add(GetComponent<WallSimple>().Generate());
        GetComponent<WallSimple>().Generate();
        GetComponent<RampDown>().Generate(3);
        GetComponent<WallSimple>().Generate();

        // No wall from this block is kept; the block passes 1 to Ramp and 5 to GroundSimple.
        GetComponent<WallSimple>().Generate();
        GetComponent<WallSimple>().Generate();
        GetComponent<Ramp>().Generate(1);
        GetComponent<GroundSimple>().Generate(5);
        GetComponent<WallSimple>().Generate();

        walls.Add(GetComponent<WallSimple>().Generate());
        GetComponent<WallSimple>().Generate();
        GetComponent<Ramp>().Generate(1);
        GetComponent<GroundSimple>().Generate(4);
        GetComponent<Diamond>().Generate();

        // The test is difficulty > 0 rather than == 1. At difficulty 1, the kept walls fade from
        // distance 16 at speed 0.02, the values set in Awake.
        if (difficulty > 0)
        {
            foreach (GameObject g in walls)
            {
                g.AddComponent<FadeOutAction>().SetProperties(
                    LevelProperties.fadeOutDistance, LevelProperties.transparencySpeed);
            }
        }

        // Runs at the end of every GenerateNext call, after the fade components are attached.
        this.SetEndOfTrack();
    }
}
