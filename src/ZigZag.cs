/*
 * Spawns the ZigZag prefab mirrored left or right, after filling ground for lanes 3 and 4 or 0 and
 * 1; Awake must first cache the prefab and the TrackBuilder.
 */
using UnityEngine;

public class ZigZag : MonoBehaviour 
{
	private GameObject obj;
	private TrackBuilder trackBuilder;

	private void Awake()
	{
		obj = (GameObject)Resources.Load("ZigZag");
		trackBuilder = GetComponent<TrackBuilder>();
	}

	public GameObject Generate()
	{
		return Generate(Utils.RandomBool());
	}


	public GameObject Generate(bool entranceOnTheLeft, bool skipGroundFill = false)
	{
		int[] lanesToShiftRight = entranceOnTheLeft ? new int[]{3,4} : new int[]{0,1};
		int[] lanesToFillOnGround = lanesToShiftRight;

		if(!skipGroundFill){
			trackBuilder.FillGroundForNextObstacleGap(lanesToShiftRight);
		}

		Vector3 tempScale = obj.transform.localScale;
		tempScale.x = entranceOnTheLeft ? 1 : -1;
		// Sets the scale on the loaded prefab asset itself, so the sign carries into later spawns.
		obj.transform.localScale = tempScale;

		return trackBuilder.Generate(obj, 12f, 0f, lanesToFillOnGround);
	}

	public void GenerateConsecutives(int count = 2)
	{
		bool entranceOnTheLeft = Utils.RandomBool();
		Generate(entranceOnTheLeft);
		for(int i = 0; i < count - 1; i++)
		{
			Generate(entranceOnTheLeft, true);
		}
	}
}
