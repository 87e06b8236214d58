/*
 * Places a pyramid obstacle entered through the centre lane that leaves lanes 0 and 4 as exits,
 * and can attach a follow behaviour to it.
 */
using UnityEngine;

public class Pyramid : MonoBehaviour
{
    GameObject obj;
    TrackBuilder trackBuilder;

    void Awake()
    {
        obj = (GameObject)Resources.Load("Pyramid");
        trackBuilder = GetComponent<TrackBuilder>();
    }

    public GameObject Generate(bool skipGroundFill = false)
    {
        if (!skipGroundFill)
        {
            // Callers that have already laid the approach ground pass true to skip this step.
            trackBuilder.FillGroundForNextObstacleGap(new int[] { 2 });
        }
        return trackBuilder.Generate(obj, 1.5f * 2, 0, new int[] { 0, 4 });
    }

    public void patternFollow(float speed, TrackBuilder trackBuilder)
    {
        Generate(false)
            .AddComponent<FollowPlayerOverXAction>()
            .SetProperties(20, speed);
        // Two ground slots are added after the follower.
        trackBuilder.GenerateGroundSimple(2);
    }
}
