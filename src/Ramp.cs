/*
 * Builds a row of ramps across the five lanes, on every lane, on chosen lanes, or on randomly
 * drawn ones. Each ramp is instantiated at the pivot without moving it and is then shifted to its
 * lane's x. The pivot moves once for the whole row, two Z slots forward and two units up, so every
 * ramp in a row shares the same Z and height.
 */
using UnityEngine;

public class Ramp : MonoBehaviour
{
    GameObject ramp;
    TrackBuilder trackBuilder;

    void Awake()
    {
        trackBuilder = GetComponent<TrackBuilder>();
        ramp = (GameObject)Resources.Load("Ramp");
    }

    public void GenerateFull()
    {
        for (var x = 0; x < 5; x++)
        {
            GameObject createdFull = trackBuilder.GenerateWithoutMovingPivot(ramp);
            // Lanes 0 to 4 map to x = -4, -2, 0, 2, 4.
            var posx = (x - 2) * 2;
            createdFull.transform.position = new Vector3(posx, createdFull.transform.position.y, createdFull.transform.position.z);
        }
        trackBuilder.MovePivot(2, 2);
		// With an empty gap array, the next obstacle's gap distance comes out as 0, so it gets no
		// extra approach ground.
		trackBuilder.SetLastGap(new int[]{});
    }

    public void Generate()
    {
        Generate(new int[] { 0, 1, 2, 3, 4 });
    }

    public void Generate(int maxRamps)
    {
        // Lanes are drawn independently, so duplicates can occur: maxRamps 3 might give {1, 1, 4},
        // which puts ramps on two lanes. maxRamps 0 places no ramp, but the pivot still rises.
        int[] lanesWithRamp = new int[maxRamps];
        for (int i = 0; i < lanesWithRamp.Length; i++)
        {
            lanesWithRamp[i] = Random.Range(0, 5);
        }
        Generate(lanesWithRamp);
    }

    public void Generate(params int[] lanesWithRamp)
    {
        trackBuilder.FillGroundForNextObstacleGap(lanesWithRamp);

        for (var x = 0; x < 5; x++)
        {
            if (isGap(x, lanesWithRamp))
            {
                continue;
            }

            GameObject created = trackBuilder.GenerateWithoutMovingPivot(ramp);
            var posx = (x - 2) * 2;
            created.transform.position = new Vector3(posx, created.transform.position.y, created.transform.position.z);
        }
        trackBuilder.MovePivot(2, 2);
        trackBuilder.SetLastGap(lanesWithRamp);
    }

    /// <summary>
    /// Returns true for a lane that is not listed, which then gets no ramp; with {1, 3}, lanes 0, 2
    /// and 4 are skipped.
    /// </summary>
    private bool isGap(int lane, int[] lanesWithRamp)
    {
        for (var i = 0; i < lanesWithRamp.Length; i++)
        {
            if (lanesWithRamp[i] == lane)
            {
                return false;
            }
        }
        return true;
    }
}
