/*
 * Wraps the player across the play area. Touching the left boundary trigger moves this object's
 * parent just inside the right boundary, and the right boundary does the reverse, keeping y and z.
 * Each wrap then plays a particle effect and a sound.
 */
using UnityEngine;

public class PlayerCollisionTeleport : MonoBehaviour 
{
	public GameObject teleportEffectParticle;

	private Transform	boundaryLeft, boundaryRight;
	/// <summary>
	/// The parent is placed this far inside the opposite boundary; a right boundary at x 5 puts it
	/// at 4.75.
	/// </summary>
	private float		offset = 0.25f;
	private AudioController audioController;
	
	void Start () 
	{
		boundaryLeft = GameObject.FindWithTag("BoundaryLeft").transform;
		boundaryRight = GameObject.FindWithTag("BoundaryRight").transform;
		audioController = GameObject.FindWithTag("AudioController").GetComponent<AudioController>();
	}
	
	void OnTriggerEnter(Collider other) 
	{
		// Boundaries are told apart by the other collider's object name, not its tag.
		if (other.name == "BoundaryLeft") 
		{
			transform.parent.transform.position =  new Vector3(boundaryRight.position.x - offset, transform.parent.transform.position.y, transform.parent.transform.position.z);
			teleportEffectParticle.particleSystem.Play();
			audioController.PlayTeleporting();
		}
		else if (other.name == "BoundaryRight") 
		{
			transform.parent.transform.position =  new Vector3(boundaryLeft.position.x + offset, transform.parent.transform.position.y, transform.parent.transform.position.z);
			teleportEffectParticle.particleSystem.Play();
			audioController.PlayTeleporting();
		}
	}
}
