/*
 * Places a triangle obstacle entered through the centre lane that leaves lanes 0 and 4 as exits.
 * It can attach a follow behaviour given 20 and the follow speed.
 */
using UnityEngine;

public class Triangle : MonoBehaviour
{
    GameObject obj;
    TrackBuilder trackBuilder;

    void Awake()
    {
        obj = (GameObject)Resources.Load("Triangle");
        trackBuilder = GetComponent<TrackBuilder>();
    }

    public GameObject Generate()
    {
        trackBuilder.FillGroundForNextObstacleGap(new int[] { 2 });
        // Three Z slots, with no change in height.
        return trackBuilder.Generate(obj, 1.5f * 2, 0, new int[] { 0, 4 });
    }

    public void patternFollow(float followSpeed)
    {
        Generate()
            .AddComponent<FollowPlayerOverXAction>()
            .SetProperties(20, followSpeed);
    }
}
