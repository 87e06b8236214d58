/*
 * Lays plain ground through the sibling TrackBuilder, one Z slot per piece with no height change,
 * keeping the exit lanes recorded before.
 */
using UnityEngine;

public class GroundSimple : MonoBehaviour
{
    GameObject groundSimple;
    TrackBuilder trackBuilder;

    void Awake()
    {
        trackBuilder = GetComponent<TrackBuilder>();
        groundSimple = (GameObject)Resources.Load("GroundSimple");
    }

    public void Generate()
    {
        Generate(1);
    }

    public void Generate(int count)
    {
        for (int i = 0; i < count; i++)
        {
            trackBuilder.Generate(groundSimple, 1, 0);
        }
    }
}
