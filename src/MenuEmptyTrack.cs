/*
 * Builds an endless, mostly flat track for the menu background. Awake puts slow speeds and camera
 * settings into LevelProperties before the base TrackBuilder runs. Each GenerateNext call appends
 * one randomly chosen piece, and Update returns the player near the origin once it passes z = 250.
 */
using UnityEngine;

[RequireComponent(typeof(Ramp))]
[RequireComponent(typeof(RampDown))]
[RequireComponent(typeof(GroundSimple))]
[RequireComponent(typeof(WallSimple))]
public class MenuEmptyTrack : TrackBuilder {

    /// <summary>
    /// Cumulative thresholds tried in order against one draw: below 0.05 gives a ramp (5%), below
    /// 0.08 a ramp down (3%), and the rest plain ground.
    /// </summary>
    private float[] probability = new float[]{0.05f,0.08f,1};
    public MenuEmptyTrack()
    {

    }

    // Track properties
    public override void Awake()
    {
        LevelProperties.playerForwardSpeed = 0.1f;
        LevelProperties.playerHorizontalSpeed = 0.1f;
        LevelProperties.gravity = 0.2f;
        LevelProperties.playerSpeedIncreaseRate = 1f;
        LevelProperties.endOfTrackZ = 250f;
        LevelProperties.difficultyDecrease = 4;
        LevelProperties.trackStartLengthEmpty = 5f;
        LevelProperties.viewDistance = 32f;

        LevelProperties.colorChangeSeconds = 8;
        LevelProperties.currentMusicName = "music1";
        LevelProperties.currentMusicVolume = 1f;

        LevelProperties.cameraLookAtType = 0;

        LevelProperties.cameraCenterXDamping = 0f;
        LevelProperties.cameraCenterYDamping = 3f;
        LevelProperties.cameraCenterZDamping = 300f;
        LevelProperties.cameraCenterZDistanceAheadOfPlayer = 1f;

        LevelProperties.mainCameraYDamping = 1f;
        LevelProperties.mainCameraHeightDistance = 10f;
        LevelProperties.mainCameraDistanceFromCenter = -4f;

        LevelProperties.cameraRotationType = 0;
        LevelProperties.cameraRotationSpeedHorizontalAxis = 11f;
        LevelProperties.cameraRotationHorizontalRightMaxAngle = 315;  // 360 because 0 degree is in dead center of screen!
        LevelProperties.cameraRotationHorizontalLeftMaxAngle = 45;
        LevelProperties.cameraRotationSpeedVerticalAxis = 8f;
        LevelProperties.cameraRotationVerticalRightMaxAngle = 240;
        LevelProperties.cameraRotationVerticalLeftMaxAngle = 120;
        LevelProperties.cameraRotationChangeMinSeconds = 10;
        LevelProperties.cameraRotationChangeMaxSeconds = 15;

        // Called last, so every value above is already set when the base Awake runs.
        base.Awake();
    }

	// Update is called once per frame
	void Update () {
		if (player.transform.position.z > LevelProperties.endOfTrackZ)
		{
		    // Moving the player back to (0, 5, 0) keeps the menu scene looping with no track end.
		    player.transform.position = new Vector3(0, 5, 0);
		}
	}

    protected override void GenerateNext()
    {
        int currentIndex = 0;

        float random = Random.Range (0.0f, 1.0f);
        // currentIndex advances on each failed test, so each branch reads the next threshold. A
        // draw of 0.06 fails the first test and yields a ramp down.
        if (random < probability[currentIndex++]) {
            GetComponent<Ramp>().Generate(new int[]{0, 1, 2, 3, 4});
        } else if (random < probability[currentIndex++]) {
            
            GetComponent<RampDown>().Generate(1);
        } else if (random < probability[currentIndex++]) {
            
            GetComponent<GroundSimple>().Generate();
        }
    }
}
