/*
 * Builds a fixed, scripted track whose obstacles follow or thrust at the player, with difficulty
 * changing both the level settings and obstacle behaviour. Awake writes an Easy baseline into
 * LevelProperties, replaces or scales part of it for Normal, and then calls the base TrackBuilder.
 * GenerateNext lays down a set sequence of wall patterns, portals, ground, ramps and pyramids and
 * collects the walls from plain Generate calls. Above Easy it gives each collected wall a
 * FadeOutAction using the fade values from Awake, then ends the track. Randomness is limited to a
 * few counts of 1 or 2.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TrackBuilder5x4 : TrackBuilder
{
    public TrackBuilder5x4()
    {

    }

    public override void Awake()
    {
        LevelProperties.playerForwardSpeed = 0.17f;
        LevelProperties.playerHorizontalSpeed = 0.17f;
        LevelProperties.gravity = 0.31f;
        LevelProperties.playerSpeedIncreaseRate = 1f;
        LevelProperties.endOfTrackZ = 100f;
        LevelProperties.difficultyDecrease = 3;
        LevelProperties.difficultyIncludeLateralTeleport = true;
        LevelProperties.trackStartLengthEmpty = 28f;
        LevelProperties.viewDistance = 29f;
        LevelProperties.globalFadeOutDistance = 17f;
        LevelProperties.globalFadeOutSpeed = 0f;

        LevelProperties.colorChangeSeconds = 5;
        LevelProperties.currentMusicName = "music3";
        LevelProperties.currentMusicVolume = 1f;

        LevelProperties.cameraLookAtType = 0;

        LevelProperties.cameraCenterXDamping = 0.15f;
        LevelProperties.cameraCenterYDamping = 1f;
        LevelProperties.cameraCenterZDamping = 5f;
        LevelProperties.cameraCenterZDistanceAheadOfPlayer = 5f;

        LevelProperties.mainCameraYDamping = 0.5f;
        LevelProperties.mainCameraHeightDistance = 10f;
        LevelProperties.mainCameraDistanceFromCenter = -5.5f;

        LevelProperties.cameraRotationType = 1;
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
        // Normal replaces speeds and camera limits and multiplies three values set above, so those
        // assignments must come first. This gives 5 * 1.4 = 7 ahead of the player, -5.5 * 1.2 =
        // -6.6 from center and 10 * 1.2 = 12 high. Any other level keeps the baseline.
        if (difficulty == DifficultyProperties.Level.Normal)
        {
            LevelProperties.playerForwardSpeed = 0.29f;
            LevelProperties.playerHorizontalSpeed = 0.24f;
            LevelProperties.gravity = 0.52f;
            LevelProperties.trackStartLengthEmpty = 35f;
            LevelProperties.colorChangeSeconds = 4;
            LevelProperties.cameraCenterZDistanceAheadOfPlayer *= 1.4f;
            LevelProperties.mainCameraDistanceFromCenter *= 1.2f;
            LevelProperties.mainCameraHeightDistance *= 1.2f;
            LevelProperties.cameraRotationSpeedHorizontalAxis = 5f;
            LevelProperties.cameraRotationHorizontalRightMaxAngle = 330f;  // 360 because 0 degree is in dead center of screen!
            LevelProperties.cameraRotationHorizontalLeftMaxAngle = 30f;
            LevelProperties.cameraRotationSpeedVerticalAxis = 6f;
            LevelProperties.cameraRotationVerticalRightMaxAngle = 300f;
            LevelProperties.cameraRotationVerticalLeftMaxAngle = 60f;
            LevelProperties.cameraRotationChangeMinSeconds = 3;
            LevelProperties.cameraRotationChangeMaxSeconds = 5;
            // These are the values GenerateNext later passes to each FadeOutAction. The baseline
            // of 0 is never used for fading, because fading is skipped on Easy.
            LevelProperties.fadeOutDistance = 16f;
            LevelProperties.transparencySpeed = 0.03f;
        }

        base.Awake();
    }

    protected override void GenerateNext()
    {
        // Every generator is a component on this same GameObject, fetched once per call.
        WallSimple wall = GetComponent<WallSimple>();
        Portal portal = GetComponent<Portal>();
        RampDown rampDown = GetComponent<RampDown>();
        Ramp ramp = GetComponent<Ramp>();
        GroundSimple ground = GetComponent<GroundSimple>();
        Pyramid pyramid = GetComponent<Pyramid>();
        var listOfObjectsToFade = new List<GameObject>();
        // Base tuning shared by the wall and pyramid patterns; thrustSpeed stays 0.04 at every
        // difficulty.
        float distanceFromPlayer = 11f;
        float distanceFromTarget = 5f;
        float thrustSpeed = 0.04f;
        float followPlayerSpeed = 3.5f;
        // if not easy, increase the follow speed and the thrust distances
        if (difficulty > DifficultyProperties.Level.Easy)
        {
            followPlayerSpeed *= 1.2f;
            distanceFromPlayer *= 1.5f;
            distanceFromTarget *= 1.5f;
        }

        // No branching from here until the fade step: every call runs once per GenerateNext in
        // this order, apart from the 1-or-2 counts drawn by Random.Range(1,3).
        pyramid.patternFollow(followPlayerSpeed, this);

        wall.patternStrafeAlternate2(distanceFromPlayer, this);
        wall.patternThrustAndStrafe(3, 1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
        wall.patternThrustAndStrafe(2, -1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
        wall.patternThrustAndStrafe(2, 1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
        wall.patternThrustAndStrafe(1, -1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
        wall.patternThrustAndStrafe(0, -1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
        wall.patternThrustAndStrafe(3, 1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
        wall.patternStrafeAlternate3(distanceFromPlayer, this);

        portal.Generate(1, 2, 2f, -2);
        ground.Generate(4);

        // Only walls returned by plain Generate calls go into the list. Pattern calls keep
        // nothing, so their walls never get a FadeOutAction.
        listOfObjectsToFade.Add(wall.Generate());
        wall.patternStrafe(1, 1, distanceFromPlayer, this);
        wall.patternStrafe(3, -1, distanceFromPlayer, this);
        wall.patternStrafeAlternate2(distanceFromPlayer, this);
        listOfObjectsToFade.Add(wall.Generate());

        wall.patternThrustAndStrafe(3, 1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
        listOfObjectsToFade.Add(wall.Generate());

        wall.patternThrustAndStrafe(1, -1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
        listOfObjectsToFade.Add(wall.Generate());

        portal.Generate(5f, 5);
        ground.Generate(8);

        listOfObjectsToFade.Add(wall.Generate());
        // Integer Random.Range(1,3) yields 1 or 2.
        wall.patternThrust(UnityEngine.Random.Range(1,3), distanceFromPlayer, distanceFromTarget, thrustSpeed);
        listOfObjectsToFade.Add(wall.Generate());

        wall.patternThrust(UnityEngine.Random.Range(1,3), distanceFromPlayer, distanceFromTarget, thrustSpeed);
        listOfObjectsToFade.Add(wall.Generate());

        wall.patternThrustAndStrafe(2, 1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
        listOfObjectsToFade.Add(wall.Generate());

        wall.patternThrustAndStrafe(0, -1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
        wall.patternThrustAndStrafe(1, -1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
        wall.patternThrustAndStrafe(2, 1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
        wall.patternThrustAndStrafe(1, -1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
        wall.patternThrustAndStrafe(3, 1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);

        rampDown.Generate(1);

        // These pyramids follow at a fixed 3, not the difficulty-scaled followPlayerSpeed.
        pyramid.patternFollow(3f, this);
        wall.patternFullWallStrafe(distanceFromPlayer, 1, this);
        pyramid.patternFollow(3f, this);

        rampDown.Generate(1);

        portal.Generate(10f, 5);
        ground.Generate(4);
        portal.Generate(5f, -3);
        ground.Generate(8);

        wall.patternStrafeAlternate3(distanceFromPlayer, this);
        wall.patternThrust(UnityEngine.Random.Range(1,3), distanceFromPlayer, distanceFromTarget, thrustSpeed);

        portal.Generate(1f, 2);
        ground.Generate(8);
        listOfObjectsToFade.Add(wall.Generate(4, false));
        listOfObjectsToFade.Add(wall.Generate());
        listOfObjectsToFade.Add(wall.Generate());
        // This wall stays out of the fade list and gets a ThrustAgainstPlayerAction instead, with
        // the same distances and speed as the thrust patterns.
        wall.Generate(new int[]{0, 2, 4}, false).AddComponent<ThrustAgainstPlayerAction>().SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);

        ramp.Generate(new int[]{0, 2, 4});
        listOfObjectsToFade.Add(wall.Generate());
        listOfObjectsToFade.Add(wall.Generate());
        wall.patternThrust(UnityEngine.Random.Range(1,3), distanceFromPlayer, distanceFromTarget, thrustSpeed);
        wall.patternStrafe(UnityEngine.Random.Range(1,3), 1, distanceFromPlayer, this);
        listOfObjectsToFade.Add(wall.Generate());

        rampDown.Generate(1);

        wall.patternThrustThenOneStill(2, 2, 1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);
        wall.patternThrustThenOneStill(2, 3, 1, distanceFromPlayer, distanceFromTarget, thrustSpeed, this);

        // add fade out to some walls when not easy
        if (difficulty > DifficultyProperties.Level.Easy)
        {
            // With Normal, each collected wall gets fadeOutDistance 16 and transparencySpeed 0.03
            // from Awake.
            foreach(GameObject obj in listOfObjectsToFade)
            {
                FadeOutAction action = obj.AddComponent<FadeOutAction>();
                action.SetProperties(LevelProperties.fadeOutDistance, LevelProperties.transparencySpeed);
            }
        }

        // Called once every piece is placed. This class has no Update that moves the player back,
        // unlike the menu and purchase tracks.
        SetEndOfTrack();        
    }
} 
