/*
 * Decides what a trigger contact means for the player: a PortalSource moves the parent to its
 * PortalDestination sibling, and any other trigger kills. The object named PlayerFront also dies
 * when the character falls below deathMinY, checked every physics step. Die sends a game-over
 * analytics event with the world and level numbers, plays the explosion and calls
 * GameController.GameOver. It does nothing while the level is already reported over.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

public class PlayerCollisionTrigger : MonoBehaviour 
{
	public GameObject 			playerExplosionParticle;
	public GameObject			spawnParticle;
	public CharacterController	playerCharacterController;

	private AudioController		audioController;
	private GameController 		gameController;
	/// <summary>
	/// Stays 0 until SetDeathMinY is called.
	/// </summary>
	private	float				deathMinY;
	
	void Start () 
	{
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		audioController = GameObject.FindWithTag("AudioController").GetComponent<AudioController>();
	}

	void FixedUpdate() 
	{
		DeathCheck();
	}

	void Die() 
	{
		if (!gameController.IsLevelOver())
		{
			Dictionary<string, object> eventData = new Dictionary<string, object>();
			eventData.Add("world-number", GlobalProperties.currentWorldNumber);
			eventData.Add("level-number", GlobalProperties.currentLevelNumber);
			UnityAnalytics.CustomEvent("game-over", eventData);

			PlayDieEffect();
			gameController.GameOver();
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if (other.name == "PortalSource") 
		{
			Transform portalB = GetPortalB(other.transform);
			transform.parent.transform.position = portalB.position;
			spawnParticle.particleSystem.Play();
			audioController.PlayTeleporting();
		}
		else 
		{
			Die();
		}
	}
	
	public void SetDeathMinY(float deathMinY) 
	{
		this.deathMinY = deathMinY;
	}

	/// <summary>
	/// Searches the portal's siblings for one named PortalDestination and returns null when none
	/// has that name.
	/// </summary>
	Transform GetPortalB(Transform collidedObject) 
	{
		foreach (Transform child in collidedObject.transform.parent) 
		{
			if (child.name == "PortalDestination")
			{
				return child;
			}
		}
		return null;
	}
	
	void DeathCheck() 
	{
		// Only the object named PlayerFront runs the height check; other instances react only to
		// triggers.
		if (name == "PlayerFront") 
		{
			if (playerCharacterController.transform.position.y < deathMinY) 
			{
				Die();
			}
		}
	}
	
	void PlayDieEffect() 
	{
		playerExplosionParticle.particleSystem.Play();
		audioController.PlayExplosionPlayer();
	}
}
