/*
 * Plays a landing particle when the character touches ground after more than 0.7 seconds off it.
 * The huge starting time keeps the first grounded frame from firing it.
 */
using UnityEngine;

public class PlayerLandingEffect : MonoBehaviour 
{
	public CharacterController cc;
	public GameObject landingParticle;
	
	float lastTimeGrounded = 0;
	
	void Start () 
	{
		lastTimeGrounded = 999999;
	}

	void Update ()
	{
		if (cc.isGrounded)
		{
			if (Time.time - lastTimeGrounded > 0.7f) 
			{
				landingParticle.particleSystem.Play();
			}
			lastTimeGrounded = Time.time;
		}
	}
}
