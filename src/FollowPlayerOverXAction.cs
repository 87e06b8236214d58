/*
 * Pulls the children and grandchildren of this object toward the player's x while they lie within
 * distance of the player along z, skipping a child named Ground together with its subtree.
 * distance and xDamping stay 0 until SetProperties is called.
 */
using UnityEngine;

public class FollowPlayerOverXAction : MonoBehaviour 
{
	GameObject player;
	float distance;
	float xDamping;
	
	void Start () 
	{
		player = GameObject.FindWithTag("Player");
	}

	public void SetProperties(float distance, float xDamping)
	{
		this.distance = distance;
		this.xDamping = xDamping;
	}
	
	void Update ()
	{
		float playerZ = player.transform.position.z;
		float playerX = player.transform.position.x;
		foreach (Transform child in transform) 
		{
			if ("Ground".Equals(child.name)) 
			{
				continue;
			}

			Follow(child, playerX, playerZ);

			foreach (Transform grandchild in child.transform) 
			{
				Follow(grandchild, playerX, playerZ);
			}
		}
	}

	void Follow(Transform child, float playerX, float playerZ)
	{
		float childZ = child.transform.position.z;
		if (childZ >= playerZ - distance && childZ <= playerZ + distance) 
		{
			Vector3 position = child.transform.localPosition;
			// The blend runs from the local x toward the player's world x, and LerpAngle treats
			// both as degrees, taking the shorter way around 360.
			float lerpedX = Mathf.LerpAngle(position.x, playerX, xDamping * Time.deltaTime);
			child.transform.localPosition = new Vector3(lerpedX, position.y, position.z);
		}
	}

}
