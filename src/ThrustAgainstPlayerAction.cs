/*
 * Pushes an obstacle's non-ground children, and their children, along Z when Start runs. Once the
 * obstacle's root is within range of the player, it eases them back toward local Z 0.
 * SetProperties must run before Start, as Slash does right after AddComponent, or the offset is
 * zero.
 */
using UnityEngine;

public class ThrustAgainstPlayerAction : MonoBehaviour
{
	private GameObject player;
	private float distanceFromPlayer;
	private float distanceFromTargetPosition;
	private float speed;
	private float targetZ;

	// Use this for initialization
	void Start()
	{
		player = GameObject.FindWithTag("Player");

		foreach (Transform child in transform)
		{
			if ("Ground".Equals(child.name)) continue;
			MoveToInitialPosition(child);
			foreach (Transform childFromChild in child.transform)
			{
				// Grandchildren get the offset on top of the one inherited from their parent.
				MoveToInitialPosition(childFromChild);
			}
		}
	}

	public void SetProperties(float distanceFromPlayer, float distanceFromTargetPosition, float speed)
	{
		this.distanceFromPlayer = distanceFromPlayer;
		this.distanceFromTargetPosition = distanceFromTargetPosition;
		this.speed = speed;
	}

	void Update()
	{
		float playerZ = player.transform.position.z;

		// The range check uses the root's Z, unlike StrafeAction, which tests each piece.
		if (transform.position.z < playerZ - distanceFromPlayer || transform.position.z > playerZ + distanceFromPlayer)
		{
			return;
		}

		foreach (Transform child in transform)
		{
			if ("Ground".Equals(child.name)) continue;
			Thrust(child, playerZ);

			foreach (Transform childFromChild in child.transform)
			{
				Thrust(childFromChild, playerZ);
			}
		}
	}

	private void Thrust(Transform child, float playerZ)
	{
		Vector3 localPosition = child.transform.localPosition;

		// Lerp covers a fixed fraction of the remaining distance each frame: speed 0.1 from z 6
		// gives 5.4, then 4.86, approaching 0.
		float z = Mathf.Lerp(localPosition.z, 0, speed);
		child.transform.localPosition = new Vector3(localPosition.x, localPosition.y, z);
	}

	private void MoveToInitialPosition(Transform child)
	{
		Vector3 localPosition = child.transform.localPosition;
		child.transform.localPosition = new Vector3(localPosition.x, localPosition.y, localPosition.z + distanceFromTargetPosition);
	}
}
