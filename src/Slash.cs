/*
 * Places diagonal slash obstacles and mirrors them by flipping the X scale of the shared prefab;
 * it can attach thrust or strafe behaviours. Direction 1 expects the player on lanes 2 to 4 and
 * exits on lanes 0 to 2, and direction -1 is the mirror image. Generate fills the approach ground
 * and then calls the private helper. The pattern and consecutive methods chain several helper
 * calls without refilling ground between them, so the slashes sit back to back.
 */
using UnityEngine;

public class Slash : MonoBehaviour
{
    GameObject obj;
    TrackBuilder trackBuilder;

    void Awake()
    {
        obj = (GameObject)Resources.Load("Slash");
        trackBuilder = GetComponent<TrackBuilder>();
    }

    public void patternThrust(int count, float distanceFromPlayer, float distanceFromTarget, float thrustSpeed, TrackBuilder trackBuilder)
    {
        // Doubled before use, so a value of 3 becomes a Z offset of 6 that
        // ThrustAgainstPlayerAction applies in Start.
        distanceFromTarget *= 2;

        bool backslash = Utils.RandomBool();
        Generate(backslash)
            .AddComponent<ThrustAgainstPlayerAction>()
            .SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);

        // The first slash fills the approach ground, and the next count - 1 slashes alternate
        // direction and skip the fill; a count of 0 or 1 gives a single slash.
        for (int i = 0; i < count - 1; i++)
        {
            backslash = !backslash;
            Generate(backslash, true)
                .AddComponent<ThrustAgainstPlayerAction>()
            .SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
        }
    }

    public void patternStrafe(int lanes, bool right, float distanceFromPlayer, float speed = 0.1f)
    {
        if (!right) {
            // StrafeAction takes its direction from the sign of lanes, and lanes * 2 turns lanes
            // into x units: two lanes to the left become -4.
            lanes = -lanes;
        }
        // A rightward strafe uses a backslash, and a leftward strafe uses a forward slash.
        Generate(right)
            .AddComponent<StrafeAction>()
            .SetProperties(lanes * 2, distanceFromPlayer, speed);
    }

    public GameObject Generate()
    {
        return Generate(Utils.RandomBool());
    }

    public GameObject Generate(bool backslash, bool skipGroundFill = false)
    {
        int direction = backslash ? -1 : 1;

        if (!skipGroundFill)
        {
            if (direction == 1)
            {
                trackBuilder.FillGroundForNextObstacleGap(new int[] { 2, 3, 4 });
            } else
            {
                trackBuilder.FillGroundForNextObstacleGap(new int[] { 0, 1, 2 });
            }
        }

        return GenerateWithoutFillGroundForNextObstacleGap(direction);
    }

    public void GenerateConsecutives(int count = 2, bool inverted = false)
    {
		int direction = inverted ? -1 : 1;

        if (direction == 1)
        {
            trackBuilder.FillGroundForNextObstacleGap(new int[] { 2, 3, 4 });
        } else
        {
            trackBuilder.FillGroundForNextObstacleGap(new int[] { 0, 1, 2 });
        }
        for (int i = 0; i < count; i++)
        {
            GenerateWithoutFillGroundForNextObstacleGap(direction);
            direction *= -1;
        }
        // Directions alternate 1, -1, 1 and so on, and the loop flips the value once more at the
        // end. With count 2, the last slash has direction -1 and the loop ends on 1, so this sets
        // {2, 3, 4}, the same exit the helper recorded.
        trackBuilder.SetLastGap(direction == 1 ? new int[] { 2, 3, 4 } : new int[] {0, 1, 2});
    }

    private GameObject GenerateWithoutFillGroundForNextObstacleGap(int direction)
    {
        // The scale of the loaded prefab itself is changed before instantiating, so the copy
        // inherits the mirror, and the prefab keeps it until the next call sets it again.
        Vector3 scale = obj.transform.localScale;
        scale.x = direction;
        obj.transform.localScale = scale;

        return trackBuilder.Generate(obj, 3f * 2, 0, direction == 1 ? new int[] {0, 1, 2} : new int[] {2, 3, 4});
        
    }

}
