/*
 * Places this object slightly below its local origin height, then lifts it while it is within 10
 * units of the player along z.
 */
using UnityEngine;

public class RisingAction : MonoBehaviour {

	GameObject player;
	float distance = 10.0f;

	// Use this for initialization
	void Start () 
	{
		player = GameObject.FindWithTag("Player");
		Vector3 position = transform.localPosition;
		transform.localPosition = new Vector3(position.x, -0.05f, position.z);
	}
	
	// Update is called once per frame
	void Update () 
	{
		float playerZ = player.transform.position.z;
		float childZ = transform.position.z;
		if (childZ >= playerZ - distance && childZ <= playerZ + distance)
		{
			Vector3 position = transform.localPosition;
			// The rise is 0.06 local units per frame, not per second, with no upper stop while the
			// player stays near.
			transform.localPosition = new Vector3(position.x, position.y += 0.06f, position.z);
		}
	}
}
