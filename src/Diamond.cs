/*
 * Places a diamond obstacle through the sibling TrackBuilder, taking six Z slots and leaving lanes
 * 1 and 3 as the exit.
 */
using UnityEngine;

public class Diamond : MonoBehaviour
{
    GameObject diamond;
    TrackBuilder trackBuilder;

    void Awake()
    {
        diamond = (GameObject)Resources.Load("Diamond");
        trackBuilder = GetComponent<TrackBuilder>();
    }

    public GameObject Generate()
    {
        // Ground is laid first so that a player coming from the previous exit can reach lane 1 or
        // 3.
        trackBuilder.FillGroundForNextObstacleGap(new int[] { 1, 3 });

        return trackBuilder.Generate(diamond, 3 * 2, 0, new int[] { 1, 3 });
    }
}
