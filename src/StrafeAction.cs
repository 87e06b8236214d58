/*
 * Moves an obstacle's non-ground children and grandchildren sideways each frame while they are
 * close to the player along Z. It stops once the first non-ground child has moved more than the
 * requested x distance from where it was in Start. SetProperties is expected to run right after
 * AddComponent, before Start.
 */
using UnityEngine;

public class StrafeAction : MonoBehaviour
{
	private GameObject player;
	private float distanceFromPlayer;
	private int lanes;
	private float speed;
	private float startXFirstChild;

	// Use this for initialization
	void Start()
	{
		player = GameObject.FindWithTag("Player");
		startXFirstChild = GetChildNotGround().transform.position.x;
	}

	public void SetProperties(int lanes, float distanceFromPlayer, float speed = 0.05f)
	{
		this.distanceFromPlayer = distanceFromPlayer;
		this.lanes = lanes;
		// The step takes the sign of lanes, so lanes -4 with speed 0.1 gives a step of -0.1 per
		// frame.
		this.speed = lanes > 0 ? speed : -speed;
	}

	// Update is called once per frame
	void Update()
	{
		float playerZ = player.transform.position.z;

		// Movement stops only after the distance exceeds |lanes|, so it can overshoot by up to one
		// step.
		if (Mathf.Abs(GetChildNotGround().transform.position.x - startXFirstChild) > Mathf.Abs(lanes))
		{
			return;
		}

		foreach (Transform child in transform)
		{
			if ("Ground".Equals(child.name)) continue;
			Strafe(child, playerZ);

			// Grandchildren get their own step in their parent's local space, added to the step
			// they inherit from the child that already moved.
			foreach (Transform childFromChild in child.transform)
			{
				Strafe(childFromChild, playerZ);
			}
		}
	}

	private void Strafe(Transform child, float playerZ)
	{
		float childZ = child.transform.position.z;
		// Only pieces whose Z lies within distanceFromPlayer of the player, bounds included, move
		// this frame.
		if (childZ >= playerZ - distanceFromPlayer && childZ <= playerZ + distanceFromPlayer)
		{
			Vector3 localPosition = child.transform.localPosition;
			child.transform.localPosition = new Vector3(localPosition.x += speed, localPosition.y, localPosition.z);
		}
	}

	private Transform GetChildNotGround()
	{
		foreach (Transform child in transform)
		{
			if (!"Ground".Equals(child.name))
			{
				return child;
			}

		}

		// Returns null when every child is named Ground.
		return null;
	}
}
