/*
 * Places a portal pair whose source and destination lanes are either given or random, then moves
 * the prefab's child pieces sideways, up and forward. The random overloads draw lanes with
 * Random.Range(0, 5), which gives 0 to 4. All overloads end in the four-argument Generate, which
 * fills ground toward the source lane, instantiates the prefab, and then moves the children.
 */
using UnityEngine;

public class Portal : MonoBehaviour
{
    GameObject portal;
    TrackBuilder trackBuilder;

    void Awake()
    {
        trackBuilder = GetComponent<TrackBuilder>();

        portal = (GameObject)Resources.Load("Portal");
    }

    public void Generate(int gapHeight)
    {
        Generate(Random.Range(0, 5), Random.Range(0, 5), gapHeight);
    }

    public void Generate(float gapLength, int gapHeight)
    {
        Generate(Random.Range(0, 5), Random.Range(0, 5), gapLength, gapHeight);
    }

    public void Generate(int gapPortalFrom, int gapPortalTo, int gapHeight)
    {
        Generate(gapPortalFrom, gapPortalTo, 0, gapHeight);
    }

    public void Generate(int gapPortalFrom, int gapPortalTo, float gapLength, int gapHeight)
	{
        trackBuilder.FillGroundForNextObstacleGap(new int[]{ gapPortalFrom });
	    // Nine Z slots plus the extra gap length are used, the height changes by gapHeight, and
	    // the destination lane becomes the next exit.
	    GameObject portal = trackBuilder.Generate(this.portal, 9 + gapLength, gapHeight, new int[]{ gapPortalTo });

	    if (gapPortalFrom > 0)
	    {
	        Transform portalSource = Utils.GetChildWithName(portal.transform, "PortalSource");
	        // Each lane is two units wide, so source lane 3 moves the source six units along x;
	        // lane 0 skips the move.
	        portalSource.position = new Vector3(portalSource.position.x + gapPortalFrom * 2, portalSource.position.y, portalSource.position.z);
	    }

	    Transform portalDestination = Utils.GetChildWithName(portal.transform, "PortalDestination");
	    // gapLength is multiplied by the Z scale factor because MovePivot uses the same factor to
	    // turn slots into world Z, so the destination lines up with the advanced pivot.
	    portalDestination.position = new Vector3(portalDestination.position.x + gapPortalTo * 2, portalDestination.position.y + gapHeight, portalDestination.position.z + gapLength * trackBuilder.GetScaleZFactor());
	    Transform portalDestinationPlatform = Utils.GetChildWithName(portal.transform, "PortalDestinationPlatform");
	    portalDestinationPlatform.position = new Vector3(portalDestinationPlatform.position.x, portalDestinationPlatform.position.y + gapHeight, portalDestinationPlatform.position.z + gapLength * trackBuilder.GetScaleZFactor());
	}
}
