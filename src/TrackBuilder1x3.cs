/*
 * Defines a short fixed level. Awake writes the base LevelProperties and overrides part of them
 * for difficulty 1, including switching rotation type from 1 to 0, then calls base.Awake.
 * PreTrackGeneration builds a set run of walls, a RampDown, a ZigZag, a Ramp, ground and two
 * Diamonds. It keeps four of the returned objects and, at any positive difficulty, attaches a
 * FadeOutAction to each before marking the end of the track.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackBuilder1x3 : TrackBuilder
{
    public override void Awake()
    {
        LevelProperties.playerForwardSpeed = 0.14f;
        LevelProperties.playerHorizontalSpeed = 0.14f;
        LevelProperties.gravity = 0.21f;

        LevelProperties.playerSpeedIncreaseRate = 1.0f;
        LevelProperties.endOfTrackZ = 100;
        LevelProperties.difficultyDecrease = 2;
        LevelProperties.difficultyIncludeLateralTeleport = false;

        LevelProperties.trackStartLengthEmpty = 20f;
        LevelProperties.viewDistance = 32;
        LevelProperties.globalFadeOutDistance = 17f;
        LevelProperties.globalFadeOutSpeed = 0f;
        LevelProperties.colorChangeSeconds = 5;
        LevelProperties.currentMusicName = "music2";
        LevelProperties.currentMusicVolume = 1f;

        // camera settings
        LevelProperties.cameraLookAtType = 1;
        LevelProperties.cameraCenterXDamping = 0.15f;
        LevelProperties.cameraCenterYDamping = 1f;
        LevelProperties.cameraCenterZDamping = 5f;
        LevelProperties.cameraCenterZDistanceAheadOfPlayer = 3.5f;
        LevelProperties.mainCameraYDamping = 1f;
        LevelProperties.mainCameraHeightDistance = 8f;
        LevelProperties.mainCameraDistanceFromCenter = -5.5f;

        LevelProperties.cameraRotationType = 1;
        LevelProperties.cameraRotationSpeedHorizontalAxis = 5f;
        LevelProperties.cameraRotationHorizontalRightMaxAngle = 345;
        LevelProperties.cameraRotationHorizontalLeftMaxAngle = 15;
        LevelProperties.cameraRotationSpeedVerticalAxis = 0f;
        LevelProperties.cameraRotationVerticalRightMaxAngle = 0;
        LevelProperties.cameraRotationVerticalLeftMaxAngle = 0;
        LevelProperties.cameraRotationChangeMinSeconds = 4;
        LevelProperties.cameraRotationChangeMaxSeconds = 4;

        // The multiplied fields build on the numbers above: start length 20 × 1.5 = 30, look-ahead
        // 3.5 × 1.5 = 5.25, camera distance -5.5 × 1.2 = -6.6, height 8 × 1.2 = 9.6.
        if (difficulty == 1)
        {
            LevelProperties.playerForwardSpeed = 0.23f;
            LevelProperties.playerHorizontalSpeed = 0.20f;
            LevelProperties.gravity = 0.39f;
            LevelProperties.difficultyDecrease = 2;
            LevelProperties.difficultyIncludeLateralTeleport = true;
            LevelProperties.trackStartLengthEmpty *= 1.5f;
            LevelProperties.colorChangeSeconds = 4;
            LevelProperties.cameraCenterZDistanceAheadOfPlayer *= 1.5f;
            LevelProperties.mainCameraDistanceFromCenter *= 1.2f;
            LevelProperties.mainCameraHeightDistance *= 1.2f;
            // Unlike the base block, difficulty 1 uses rotation type 0 and a non-zero vertical
            // rotation speed of 6.
            LevelProperties.cameraRotationType = 0;
            LevelProperties.cameraRotationSpeedHorizontalAxis = 5.0f;
            LevelProperties.cameraRotationHorizontalRightMaxAngle = 330;
            LevelProperties.cameraRotationHorizontalLeftMaxAngle = 30;
            LevelProperties.cameraRotationSpeedVerticalAxis = 6f;
            LevelProperties.cameraRotationVerticalRightMaxAngle = 300;
            LevelProperties.cameraRotationVerticalLeftMaxAngle = 60;
            LevelProperties.cameraRotationChangeMinSeconds = 3;
            LevelProperties.cameraRotationChangeMaxSeconds = 5;
            // The fade distance here is 14, shorter than the 16 used at difficulty 1 by the other
            // fixed levels.
            LevelProperties.fadeOutDistance = 14;
            LevelProperties.transparencySpeed = 0.02f;
        }

        // after call awake generating points
        base.Awake();
    }

    protected override void PreTrackGeneration()
    {
        base.PreTrackGeneration();
        // Collects the wall, ZigZag and Diamond objects that will fade. Layout comes only from the
        // order of the Generate calls below, so adding to this list does not change placement.
        List<GameObject> walls = new List<GameObject>();

        GetComponent<WallSimple>().Generate();
        walls.Add(GetComponent<WallSimple>().Generate());
        GetComponent<WallSimple>().Generate();
        GetComponent<WallSimple>().Generate();
        GetComponent<RampDown>().Generate(2);
        walls.Add(GetComponent<ZigZag>().Generate());
        GetComponent<Ramp>().Generate(4);
        // Sits between the Ramp and the ground, and is the only pivot shift in this sequence.
        MovePivot(4f, 0f);
        GetComponent<GroundSimple>().Generate(4);
        // Only the first Diamond is kept for fading; the last one is not.
        walls.Add(GetComponent<Diamond>().Generate());
        GetComponent<WallSimple>().Generate();
        walls.Add(GetComponent<WallSimple>().Generate(new int[] { 2 }, false));
        GetComponent<Diamond>().Generate();

        if (difficulty > 0)
        {
            foreach (GameObject g in walls)
            {
                g.AddComponent<FadeOutAction>().SetProperties(
                    LevelProperties.fadeOutDistance, LevelProperties.transparencySpeed);
            }
        }

        // Called after every piece is placed and after the fade components are added.
        this.SetEndOfTrack();
    }
}
