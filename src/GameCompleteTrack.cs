/*
 * Builds an endless final track. Awake writes a base set of LevelProperties, then reassigns many
 * of them before base.Awake runs. Each GenerateNext call lays a random run of ground and ramps, a
 * portal, a run mostly of down ramps, and a second portal. The currentPortalPosition field links
 * the portal positions from one call to the next. Update sends the player back to the start past z
 * 1000.
 */
using UnityEngine;

public class GameCompleteTrack : TrackBuilder
{
    /// <summary>
    /// Starts at 2 for the first call; after each call it holds the position chosen for that call's
    /// second portal.
    /// </summary>
    private int currentPortalPosition = 2;

    public override void Awake()
    {
        LevelProperties.playerForwardSpeed = 0.15f;
        LevelProperties.playerHorizontalSpeed = 0.15f;
        LevelProperties.gravity = 0.31f;

        LevelProperties.playerSpeedIncreaseRate = 1.0f;
        LevelProperties.endOfTrackZ = 1000;
        LevelProperties.difficultyDecrease = 3;
        LevelProperties.difficultyIncludeLateralTeleport = true;

        LevelProperties.trackStartLengthEmpty = 28f;
        LevelProperties.viewDistance = 29;
        LevelProperties.globalFadeOutDistance = 17f;
        LevelProperties.globalFadeOutSpeed = 0f;
        LevelProperties.colorChangeSeconds = 5;
        LevelProperties.currentMusicName = "music3";
        LevelProperties.currentMusicVolume = 1f;

        // same as settings
        LevelProperties.cameraLookAtType = 0;
        LevelProperties.cameraCenterXDamping = 0.15f;
        LevelProperties.cameraCenterYDamping = 1f;
        LevelProperties.cameraCenterZDamping = 5f;
        LevelProperties.cameraCenterZDistanceAheadOfPlayer = 2f;
        LevelProperties.mainCameraYDamping = 0.5f;
        LevelProperties.mainCameraHeightDistance = 10f;
        LevelProperties.mainCameraDistanceFromCenter = -5.5f;

        LevelProperties.cameraRotationType = 0;
        LevelProperties.cameraRotationSpeedHorizontalAxis = 3.0f;
        LevelProperties.cameraRotationHorizontalRightMaxAngle = 340;
        LevelProperties.cameraRotationHorizontalLeftMaxAngle = 20;
        LevelProperties.cameraRotationSpeedVerticalAxis = 2.0f;
        LevelProperties.cameraRotationVerticalRightMaxAngle = 330;
        LevelProperties.cameraRotationVerticalLeftMaxAngle = 30;
        LevelProperties.cameraRotationChangeMinSeconds = 4;
        LevelProperties.cameraRotationChangeMaxSeconds = 6;

        LevelProperties.fadeOutDistance = 0f;
        LevelProperties.transparencySpeed = 0f;

        // Scaled from the values above: forward speed 0.15 × 1.7 = 0.255, horizontal 0.15 × 1.5 =
        // 0.225, gravity 0.31 × 1.7 = 0.527; camera height below becomes 10 × 1.2 = 12.
        LevelProperties.playerForwardSpeed *= 1.7f;
        LevelProperties.playerHorizontalSpeed *= 1.5f;
        LevelProperties.gravity *= 1.7f;
        LevelProperties.colorChangeSeconds = 5;
        LevelProperties.mainCameraHeightDistance *= 1.2f;
        // These override the rotation and fade values set earlier in Awake, so the values from
        // here down are the ones in effect when base.Awake runs.
        LevelProperties.cameraRotationSpeedHorizontalAxis = 5.0f;
        LevelProperties.cameraRotationHorizontalRightMaxAngle = 330;
        LevelProperties.cameraRotationHorizontalLeftMaxAngle = 30;
        LevelProperties.cameraRotationSpeedVerticalAxis = 8.0f;
        LevelProperties.cameraRotationVerticalRightMaxAngle = 260;
        LevelProperties.cameraRotationVerticalLeftMaxAngle = 100;
        LevelProperties.cameraRotationChangeMinSeconds = 8;
        LevelProperties.cameraRotationChangeMaxSeconds = 12;
        LevelProperties.fadeOutDistance = 16;
        LevelProperties.transparencySpeed = 0.02f;

        // after call awake generating points
        base.Awake();
    }

    private void Update()
    {
        if(player.transform.position.z > LevelProperties.endOfTrackZ)
        {
            player.transform.position = new Vector3(0, 5, 0);
        }
    }

    protected override void GenerateNext()
    {
        // Random.Range with ints excludes the maximum, so there are 10 to 14 segments. Below, rand
        // is 0 to 99, giving RampDown for 86–99 (14%), a full Ramp for 71–85 (15%) and ground for
        // 0–70 (71%).
        int segments = Random.Range(10, 15);
        for (int i = 0; i < segments; i++)
        {
            int rand = Random.Range(0, 100);
            if (rand > 85)
            {
                GetComponent<RampDown>().Generate(1);
            }
            else if (rand > 70)
            {
                GetComponent<Ramp>().GenerateFull();
            }
            else
            {
                GetComponent<GroundSimple>().Generate(5);
            }
        }

        // lastPosition, 0 to 4, is the second argument here and the first of the closing portal,
        // so both portals share it. The third argument, Random.Range(1, 3) + 1, is 2 or 3.
        int lastPosition = Random.Range(0, 5);
        GetComponent<Portal>().Generate(currentPortalPosition, lastPosition, Random.Range(1, 3) + 1);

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

        // Chosen afresh from 0 to 4 and stored, so the next GenerateNext call's first portal
        // starts from it. The last argument ranges from -20 to -29.
        currentPortalPosition = Random.Range(0, 5);
        GetComponent<Portal>().Generate(lastPosition, currentPortalPosition,
            Random.Range(10f, 20f), -Random.Range(10, 20) - 10);
    }
}
