/*
 * Lays descending ramp pieces, each taking two Z slots and dropping the pivot by two, with all
 * five lanes left open as exits.
 */
using UnityEngine;

public class RampDown : MonoBehaviour
{
    GameObject rampDown;
    TrackBuilder trackBuilder;

    void Awake()
    {
        trackBuilder = GetComponent<TrackBuilder>();
        rampDown = (GameObject)Resources.Load("RampDown");
    }

    public void Generate(int count = 1)
    {
        for (int i = 0; i < count; i++)
        {
            trackBuilder.Generate(rampDown, 2, -2, new int[] { 0, 1, 2, 3, 4 });
        }
    }
}
