/*
 * Defines a short fixed level with look-at and rotation types set to 1. Awake writes the base
 * LevelProperties, overrides part of them for difficulty 1 and then calls base.Awake.
 * PreTrackGeneration lays a set sequence of ramps, ground, a Diamond and walls. It collects two of
 * the walls so that, at any positive difficulty, they get a FadeOutAction, and finally marks the
 * end of the track.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackBuilder1x2 : TrackBuilder
{
    public override void Awake()
    {
        LevelProperties.playerForwardSpeed = 0.13f;
        LevelProperties.playerHorizontalSpeed = 0.13f;
        LevelProperties.gravity = 0.21f;

        LevelProperties.playerSpeedIncreaseRate = 1.0f;
        LevelProperties.endOfTrackZ = 100;
        LevelProperties.difficultyDecrease = 4;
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
        LevelProperties.mainCameraYDamping = 1.0f;
        LevelProperties.mainCameraHeightDistance = 8f;
        LevelProperties.mainCameraDistanceFromCenter = -5.5f;

        LevelProperties.cameraRotationType = 1;
        LevelProperties.cameraRotationSpeedHorizontalAxis = 1.0f;
        LevelProperties.cameraRotationHorizontalRightMaxAngle = 352;
        LevelProperties.cameraRotationHorizontalLeftMaxAngle = 8;
        LevelProperties.cameraRotationSpeedVerticalAxis = 0f;
        LevelProperties.cameraRotationVerticalRightMaxAngle = 0;
        LevelProperties.cameraRotationVerticalLeftMaxAngle = 0;
        LevelProperties.cameraRotationChangeMinSeconds = 8;
        LevelProperties.cameraRotationChangeMaxSeconds = 8;

        LevelProperties.fadeOutDistance = 0f;
        LevelProperties.transparencySpeed = 0f;

        // This block applies at difficulty 1 only. The multiplied fields start from the values
        // above: start length 20 × 1.5 = 30, look-ahead 3.5 × 1.5 = 5.25, camera distance -5.5 ×
        // 1.2 = -6.6, height 8 × 1.2 = 9.6.
        if(difficulty == 1)
        {
            LevelProperties.playerForwardSpeed = 0.23f;
            LevelProperties.playerHorizontalSpeed = 0.20f;
            // Gravity rises from 0.21 to 0.47 and forward speed from 0.13 to 0.23; both replace
            // the base values rather than scaling them.
            LevelProperties.gravity = 0.47f;
            LevelProperties.difficultyDecrease = 2;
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

    protected override void PreTrackGeneration()
    {
        base.PreTrackGeneration();
        // Holds only the wall objects chosen to fade; the other generated pieces are not kept.
        List<GameObject> walls = new List<GameObject>();

        GetComponent<RampDown>().Generate(3);
        GetComponent<Ramp>().Generate(2);
        GetComponent<GroundSimple>().Generate(3);
        GetComponent<Diamond>().Generate();

        // Two walls are generated here, but only the first returned object is kept for fading.
        walls.Add(GetComponent<WallSimple>().Generate());
        GetComponent<WallSimple>().Generate();

        // Both arguments are drawn from 2 to 4, because the int overload excludes 5.
        GetComponent<Ramp>().Generate(Random.Range(2, 5), Random.Range(2, 5));
        MovePivot(7f, -7f);
        GetComponent<RampDown>().Generate(4);
        walls.Add(GetComponent<WallSimple>().Generate(new int[] { 0 }, false));
        GetComponent<WallSimple>().Generate(new int[] { 3 }, false);

        // The test is difficulty > 0, while Awake changes settings only for difficulty 1. At
        // difficulty 1, each kept wall gets fade distance 16 and speed 0.02.
        if (difficulty > 0)
        {
            foreach (GameObject g in walls)
            {
                g.AddComponent<FadeOutAction>().SetProperties(
                    LevelProperties.fadeOutDistance, LevelProperties.transparencySpeed);
            }
        }

        // Called last, once all pieces and fade components exist.
        this.SetEndOfTrack();
    }
}
