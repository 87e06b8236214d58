/*
 * Defines a fixed short level. Awake loads the base LevelProperties, replaces a subset of them
 * when difficulty is 1, and then hands over to base.Awake. After the base setup,
 * PreTrackGeneration lays a fixed sequence of walls around a Diamond. It gives two of those walls
 * a FadeOutAction using the fade values from Awake, then marks the end of the track.
 */
using UnityEngine;

public class TrackBuilder1x1 : TrackBuilder
{
    public override void Awake()
    {
        // These are base values for every difficulty. LevelProperties is shared, so any field a
        // later level does not write keeps its last value.
        LevelProperties.playerForwardSpeed = 0.13f;
        LevelProperties.playerHorizontalSpeed = 0.13f;
        LevelProperties.gravity = 0.20f;

        LevelProperties.playerSpeedIncreaseRate = 1.0f;
        LevelProperties.endOfTrackZ = 100;
        LevelProperties.difficultyDecrease = 4;
        LevelProperties.difficultyIncludeLateralTeleport = false;

        LevelProperties.trackStartLengthEmpty = 25f;
        LevelProperties.viewDistance = 32;
        LevelProperties.globalFadeOutDistance = 17f;
        LevelProperties.globalFadeOutSpeed = 0f;
        LevelProperties.colorChangeSeconds = 4;
        LevelProperties.currentMusicName = "music2";
        LevelProperties.currentMusicVolume = 1f;

        // camera settings
        LevelProperties.cameraLookAtType = 0;
        LevelProperties.cameraCenterXDamping = 0.2f;
        LevelProperties.cameraCenterYDamping = 1f;
        LevelProperties.cameraCenterZDamping = 5f;
        LevelProperties.cameraCenterZDistanceAheadOfPlayer = 3.5f;
        LevelProperties.mainCameraYDamping = 0.0f;
        LevelProperties.mainCameraHeightDistance = 8f;
        LevelProperties.mainCameraDistanceFromCenter = -5f;

        LevelProperties.cameraRotationType = 0;
        LevelProperties.cameraRotationSpeedHorizontalAxis = 0f;
        LevelProperties.cameraRotationHorizontalRightMaxAngle = 0;
        LevelProperties.cameraRotationHorizontalLeftMaxAngle = 0;
        LevelProperties.cameraRotationSpeedVerticalAxis = 2.0f;
        LevelProperties.cameraRotationVerticalRightMaxAngle = 355;
        LevelProperties.cameraRotationVerticalLeftMaxAngle = 5;
        LevelProperties.cameraRotationChangeMinSeconds = 4;
        LevelProperties.cameraRotationChangeMaxSeconds = 4;

        // These zero fade values reach the FadeOutAction components added in PreTrackGeneration
        // unless difficulty 1 replaces them with 16 and 0.02.
        LevelProperties.fadeOutDistance = 0f;
        LevelProperties.transparencySpeed = 0f;

        // Only difficulty 1 changes settings. The multiplied fields use the numbers set above, so
        // this block must stay after them: start length 25 × 1.5 = 37.5, look-ahead 3.5 × 1.5 =
        // 5.25, camera distance -5 × 1.2 = -6, height 8 × 1.2 = 9.6.
        if(difficulty == 1)
        {
            LevelProperties.playerForwardSpeed = 0.23f;
            LevelProperties.playerHorizontalSpeed = 0.20f;
            LevelProperties.gravity = 0.55f;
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
        // The base setup runs before any piece is added here.
        base.PreTrackGeneration();

        // create initial for scapegoat
        GetComponent<WallSimple>().Generate(new int[] { 1 }, false);
        // left side
        GameObject go = GetComponent<WallSimple>().Generate(new int[] { 3 }, false);
        // The fade settings are read here, after Awake has finished writing them, and are passed
        // to the new component; this happens at every difficulty.
        go.AddComponent<FadeOutAction>().SetProperties(LevelProperties.fadeOutDistance, LevelProperties.transparencySpeed);
        GetComponent<Diamond>().Generate();
        // a wall at middle
        GetComponent<WallSimple>().Generate(new int[] { 4 }, false);
        // right side
        go = GetComponent<WallSimple>().Generate(new int[] { 1 }, false);
        go.AddComponent<FadeOutAction>().SetProperties(LevelProperties.fadeOutDistance, LevelProperties.transparencySpeed);

        // Called once all pieces are in place; nothing is generated after it.
        this.SetEndOfTrack();
    }
}
