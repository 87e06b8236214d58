/*
 * Places the arrows wall at the pivot without advancing it, so the next piece shares its Z
 * position.
 */
using UnityEngine;

public class WallArrows : MonoBehaviour
{
    GameObject obj;
    TrackBuilder trackBuilder;

    void Awake()
    {
        obj = (GameObject)Resources.Load("WallArrows");
        trackBuilder = GetComponent<TrackBuilder>();
    }

    public void Generate()
    {
        trackBuilder.Generate(obj, 0, 0);
    }
}
