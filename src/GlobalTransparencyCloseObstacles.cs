/*
 * Fades every object one level under each chunk of the TrackGenerated object while it is within
 * the global fade distance of the player along z. Distance and speed are read from LevelProperties
 * once in Start, and a speed of 0 turns the fade off.
 */
using UnityEngine;

public class GlobalTransparencyCloseObstacles : MonoBehaviour 
{
	float distance;
	float transparencySpeed;
	GameObject trackGenerated, player;

	void Start () 
	{
		distance = LevelProperties.globalFadeOutDistance;
		transparencySpeed = LevelProperties.globalFadeOutSpeed;
		player = GameObject.FindWithTag("Player");
		trackGenerated = GameObject.FindWithTag("TrackGenerated");
	}

	void Update () 
	{
		UpdateAlpha();
	}
	
	void UpdateAlpha()
	{
		if (transparencySpeed == 0) 
		{
			return;
		}
		
		float playerZ = player.transform.position.z;
		foreach (Transform chunk in trackGenerated.transform) 
		{
			foreach (Transform child in chunk.transform) 
			{
				float childZ = child.transform.position.z;
				if (childZ >= playerZ - distance && childZ <= playerZ + distance) 
				{
					// Children without a renderer are passed over; alpha drops by the speed each
					// frame with no time scaling.
					Renderer r = child.gameObject.renderer;
					if (r == null)
					{
						continue;
					}

					Color color = r.material.color;
					Color target = new Color(color.r, color.g, color.b, color.a);
					target.a -= transparencySpeed;
					child.gameObject.renderer.material.color = target;
				}
			}
		}
		
	}
}
