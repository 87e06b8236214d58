/*
 * Builds the looping track behind the purchase scene. Awake writes LevelProperties and then calls
 * the base TrackBuilder. Each GenerateNext call appends a chunk of random ground and ramps, a
 * portal, a run of ramps and a second portal. currentPortalPosition carries the second portal's
 * end value into the next chunk's first portal. Update returns the player to (0, 5, 0) once it
 * passes z = 1000.
 */
using UnityEngine;
using System;

using Random = UnityEngine.Random;

public class PurchasesTrack : TrackBuilder
{
    /// <summary>
    /// Starts at 2 for the first chunk; each GenerateNext call then sets it to a value in 0..4 at
    /// the end of the chunk.
    /// </summary>
    private int currentPortalPosition = 2;

    public PurchasesTrack()
    {

    }

    // Track properties
    public override void Awake()
    {
        LevelProperties.playerForwardSpeed = 0.15f;
        LevelProperties.playerHorizontalSpeed = 0.15f;
        LevelProperties.gravity = 0.31f;
        LevelProperties.playerSpeedIncreaseRate = 1f;
        LevelProperties.endOfTrackZ = 1000f;
        LevelProperties.difficultyDecrease = 3;
        LevelProperties.difficultyIncludeLateralTeleport = true;
        LevelProperties.trackStartLengthEmpty = 28f;
        LevelProperties.viewDistance = 29f;
        LevelProperties.globalFadeOutDistance = 17f;
        LevelProperties.globalFadeOutSpeed = 0f;

        LevelProperties.colorChangeSeconds = 5;
        LevelProperties.currentMusicName = "music1";
        LevelProperties.currentMusicVolume = 1f;

        LevelProperties.cameraLookAtType = 0;

        LevelProperties.cameraCenterXDamping = 0.15f;
        LevelProperties.cameraCenterYDamping = 1f;
        LevelProperties.cameraCenterZDamping = 5f;
        LevelProperties.cameraCenterZDistanceAheadOfPlayer = 2f;

        LevelProperties.mainCameraYDamping = 0.5f;
        LevelProperties.mainCameraHeightDistance = 10f;
        LevelProperties.mainCameraDistanceFromCenter = -5.5f;

        LevelProperties.cameraRotationType = 0;
        LevelProperties.cameraRotationSpeedHorizontalAxis = 3f;
        LevelProperties.cameraRotationHorizontalRightMaxAngle = 340f;  // 360 because 0 degree is in dead center of screen!
        LevelProperties.cameraRotationHorizontalLeftMaxAngle = 20f;
        LevelProperties.cameraRotationSpeedVerticalAxis = 2f;
        LevelProperties.cameraRotationVerticalRightMaxAngle = 330f;
        LevelProperties.cameraRotationVerticalLeftMaxAngle = 30f;
        LevelProperties.cameraRotationChangeMinSeconds = 4;
        LevelProperties.cameraRotationChangeMaxSeconds = 6;
        LevelProperties.fadeOutDistance = 0f;
        LevelProperties.transparencySpeed = 0f;

        // This second block overwrites the color, rotation and fade values set above, so these are
        // the ones in place when base.Awake runs.
        LevelProperties.colorChangeSeconds = 4;
        LevelProperties.cameraRotationSpeedHorizontalAxis = 5f;
        LevelProperties.cameraRotationHorizontalRightMaxAngle = 330f;  // 360 because 0 degree is in dead center of screen!
        LevelProperties.cameraRotationHorizontalLeftMaxAngle = 30f;
        LevelProperties.cameraRotationSpeedVerticalAxis = 8f;
        LevelProperties.cameraRotationVerticalRightMaxAngle = 260f;
        LevelProperties.cameraRotationVerticalLeftMaxAngle = 100f;
        LevelProperties.cameraRotationChangeMinSeconds = 8;
        LevelProperties.cameraRotationChangeMaxSeconds = 12;
        LevelProperties.fadeOutDistance = 16f;
        LevelProperties.transparencySpeed = 0.02f;

        base.Awake();
    }

    // Update is called once per frame
    void Update () {
        if (player.transform.position.z > LevelProperties.endOfTrackZ)
        {
            // Sending the player back to (0, 5, 0) loops the scene instead of letting it reach the
            // end of the track.
            player.transform.position = new Vector3(0, 5, 0);
        }
    }

    protected override void GenerateNext()
    {
        // Integer Random.Range excludes its maximum, so this gives 10 to 14 segments.
        int segments = Random.Range(10, 15);
        for (int i = 0; i < segments; i++)
        {
            int rnd = Random.Range(0, 100);

            // rnd is 0..99: 86..99 (14%) gives a ramp down, 71..85 (15%) a full ramp, and 0..70
            // (71%) GroundSimple.Generate(5).
            if (rnd > 85)
            {
                GetComponent<RampDown>().Generate(1);
            }
            else if (rnd > 70)
            {
                GetComponent<Ramp>().GenerateFull();
            }
            else
            {
                GetComponent<GroundSimple>().Generate(5);
            }
        }

        // Drawn once and used twice: as the second argument of the first portal and the first
        // argument of the closing one.
        int portalPosition = Random.Range(0, 5);

        // Starts from the value left by the previous chunk; Random.Range(1, 3) + 1 makes the third
        // argument 2 or 3.
        GetComponent<Portal>().Generate(currentPortalPosition, portalPosition, UnityEngine.Random.Range(1, 3) + 1);

        // 10 to 19 pieces. Each is a ramp down when the draw is 0..79 (80%) and a full ramp
        // otherwise.
        int ramps = Random.Range(10, 20);
        for (int i = 0; i < ramps; i++)
        {
            if (Random.Range(0, 100) < 80)
            {
                GetComponent<RampDown>().Generate(1);
            }
            else
            {
                GetComponent<Ramp>().GenerateFull();
            }
        }

        currentPortalPosition = Random.Range(0, 5);
        // The new currentPortalPosition is both this portal's second argument and the next chunk's
        // starting value. The float lies in 10..20, and -(10..19) - 10 lies from -20 to -29.
        GetComponent<Portal>().Generate(portalPosition, currentPortalPosition, UnityEngine.Random.Range(10f, 20f), -UnityEngine.Random.Range(10, 20) - 10);
    }

}
