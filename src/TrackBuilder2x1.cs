/*
 * Defines a fixed short level built around Slash pieces. Awake writes the base LevelProperties,
 * with difficultyDecrease 0 and a longer view distance of 36. It overrides part of them for
 * difficulty 1, then calls base.Awake. PreTrackGeneration lays down ramps and ground around two
 * groups of consecutive Slash pieces and marks the end of the track.
 */
using UnityEngine;

public class TrackBuilder2x1 : TrackBuilder
{
    public override void Awake()
    {
        LevelProperties.playerForwardSpeed = 0.14f;
        LevelProperties.playerHorizontalSpeed = 0.14f;
        LevelProperties.gravity = 0.28f;

        LevelProperties.playerSpeedIncreaseRate = 1.0f;
        LevelProperties.endOfTrackZ = 100;
        LevelProperties.difficultyDecrease = 0;
        LevelProperties.difficultyIncludeLateralTeleport = false;

        LevelProperties.trackStartLengthEmpty = 26;
        LevelProperties.viewDistance = 36;
        LevelProperties.globalFadeOutDistance = 17f;
        LevelProperties.globalFadeOutSpeed = 0f;
        LevelProperties.colorChangeSeconds = 5;
        LevelProperties.currentMusicName = "music2";
        LevelProperties.currentMusicVolume = 1f;

        // camera settings
        LevelProperties.cameraLookAtType = 0;
        LevelProperties.cameraCenterXDamping = 0.15f;
        LevelProperties.cameraCenterYDamping = 1f;
        LevelProperties.cameraCenterZDamping = 5f;
        LevelProperties.cameraCenterZDistanceAheadOfPlayer = 3.5f;
        LevelProperties.mainCameraYDamping = 1f;
        LevelProperties.mainCameraHeightDistance = 8f;
        LevelProperties.mainCameraDistanceFromCenter = -5.5f;

        LevelProperties.cameraRotationType = 0;
        LevelProperties.cameraRotationSpeedHorizontalAxis = 5f;
        LevelProperties.cameraRotationHorizontalRightMaxAngle = 345;
        LevelProperties.cameraRotationHorizontalLeftMaxAngle = 15;
        // Unlike the other short fixed levels, both rotation axes have non-zero speeds in the base
        // settings, each with limits 345 and 15.
        LevelProperties.cameraRotationSpeedVerticalAxis = 3f;
        LevelProperties.cameraRotationVerticalRightMaxAngle = 345;
        LevelProperties.cameraRotationVerticalLeftMaxAngle = 15;
        LevelProperties.cameraRotationChangeMinSeconds = 4;
        LevelProperties.cameraRotationChangeMaxSeconds = 4;

        LevelProperties.fadeOutDistance = 0f;
        LevelProperties.transparencySpeed = 0f;

        // Only difficulty 1 changes these. The multiplied fields start from the values above:
        // start length 26 × 1.5 = 39, look-ahead 3.5 × 1.5 = 5.25, camera distance -5.5 × 1.2 =
        // -6.6, height 8 × 1.2 = 9.6.
        if (difficulty == 1)
        {
            // These replace the base speeds rather than scaling them: forward 0.14 becomes 0.245,
            // horizontal 0.14 becomes 0.21, and gravity 0.28 becomes 0.5.
            LevelProperties.playerForwardSpeed = 0.245f;
            LevelProperties.playerHorizontalSpeed = 0.21f;
            LevelProperties.gravity = 0.5f;
            LevelProperties.difficultyDecrease = 2;
            LevelProperties.difficultyIncludeLateralTeleport = true;
            LevelProperties.trackStartLengthEmpty *= 1.5f;
            LevelProperties.colorChangeSeconds = 4;
            LevelProperties.cameraCenterZDistanceAheadOfPlayer *= 1.5f;
            LevelProperties.mainCameraDistanceFromCenter *= 1.2f;
            LevelProperties.mainCameraHeightDistance *= 1.2f;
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
        // The base setup runs before the first piece here.
        base.PreTrackGeneration();

        GetComponent<RampDown>().Generate(3);
        GetComponent<GroundSimple>().Generate(2);
        // Places two Slash pieces in a row.
        GetComponent<Slash>().GenerateConsecutives(2, false);
        GetComponent<GroundSimple>().Generate(3);
        // Repeats the opening pattern of RampDown(3) then ground, followed by a longer group of
        // three Slash pieces.
        GetComponent<RampDown>().Generate(3);
        GetComponent<GroundSimple>().Generate();
        GetComponent<Slash>().GenerateConsecutives(3, false);
        // Called after the last Slash group, so nothing is placed past it here.
        this.SetEndOfTrack();
    }
}
