/*
 * Configures the credits backdrop track. Awake writes this level's movement, camera and music
 * values into the shared LevelProperties before the base builder starts. GenerateNext picks one
 * random piece per call, and Update loops the player back to the start once they pass the track
 * end.
 */
using UnityEngine;

[RequireComponent(typeof(GroundSimple))]
[RequireComponent(typeof(Ramp))]
[RequireComponent(typeof(RampDown))]
[RequireComponent(typeof(WallSimple))]
public class CreditsTrack : TrackBuilder
{
    /// <summary>
    /// Cumulative thresholds for GenerateNext: below 0.05 builds a Ramp, 0.05 to 0.08 a RampDown,
    /// and the rest up to 1.0 ground, so about 5%, 3% and 92%.
    /// </summary>
    private float[] probability = { 0.05f, 0.08f, 1.0f };

    // Use this for initialization
    public override void Awake()
    {
        LevelProperties.playerForwardSpeed = 0.10f;
        LevelProperties.playerHorizontalSpeed = 0.10f;
        LevelProperties.gravity = 0.20f;

        LevelProperties.playerSpeedIncreaseRate = 1f;
        LevelProperties.trackStartLengthEmpty = 5f;
        LevelProperties.viewDistance = 32f;
        LevelProperties.endOfTrackZ = 250f;
        LevelProperties.difficultyDecrease = 4;
        LevelProperties.colorChangeSeconds = 8;
        LevelProperties.currentMusicName = "music1";
        LevelProperties.currentMusicVolume = 1f;

        LevelProperties.cameraLookAtType = 0;
        LevelProperties.cameraCenterXDamping = 0f;
        LevelProperties.cameraCenterYDamping = 3f;
        LevelProperties.cameraCenterZDamping = 3f;
        LevelProperties.cameraCenterZDistanceAheadOfPlayer = 2f;
        LevelProperties.mainCameraYDamping = 1f;
        LevelProperties.mainCameraHeightDistance = 15f;
        LevelProperties.mainCameraDistanceFromCenter = -5f;

        LevelProperties.cameraRotationType = 0;
        LevelProperties.cameraRotationSpeedHorizontalAxis = 0f;
        LevelProperties.cameraRotationSpeedVerticalAxis = 11f;
        LevelProperties.cameraRotationVerticalRightMaxAngle = 250f;
        LevelProperties.cameraRotationVerticalLeftMaxAngle = 110f;
        LevelProperties.cameraRotationChangeMinSeconds = 9;
        LevelProperties.cameraRotationChangeMaxSeconds = 14;

        // after call awake generating points
        base.Awake();
    }

    private void Update()
    {
        // Past z 250, the value set in Awake, the player is put back at (0, 5, 0), which keeps the
        // credits track running without end.
        if(player.transform.position.z > LevelProperties.endOfTrackZ)
        {
            player.transform.position = new Vector3(0, 5, 0);
        }
    }

    protected override void GenerateNext()
    {
        int chooseIndex = 0;
        float rand = Random.Range(0f, 1f);
        // chooseIndex advances on each test, so each later branch compares against the next
        // threshold; reordering the branches or the array changes which piece each range builds.
        if (rand < probability[chooseIndex++])
        {
            GetComponent<Ramp>().Generate(0, 1, 2, 3, 4);
        }
        else if (rand < probability[chooseIndex++])
        {
            GetComponent<RampDown>().Generate(1);
        }
        else if (rand < probability[chooseIndex++])
        {
            GetComponent<GroundSimple>().Generate();
        }
    }
}
