/*
 * Lowers the alpha of every child and grandchild renderer lying within distance of the player's z,
 * once SetProperties gives a nonzero speed; until then Update does nothing.
 */
using UnityEngine;

public class FadeOutAction : MonoBehaviour 
{
	float distance;
	float transparencySpeed;
	GameObject player;

	// Use this for initialization
	void Start () 
	{
		player = GameObject.FindWithTag("Player");
	}

	// Update is called once per frame
	void Update () 
	{
		UpdateTransparency();
	}
	
	public void SetProperties(float distance, float transparencySpeed) 
	{
		this.distance = distance;
		this.transparencySpeed = transparencySpeed;
	}

	void UpdateTransparency()
	{
		if (transparencySpeed == 0) 
		{
			return;
		}
		
		float playerZ = player.transform.position.z;
		foreach (Transform child in transform) 
		{
			FadeOut(child, playerZ);
			foreach (Transform grandchild in child.transform) 
			{
				FadeOut(grandchild, playerZ);
			}
		}
	}

	void FadeOut(Transform child, float playerZ)
	{
		float childZ = child.transform.position.z;
		// Inclusive window around the player; alpha drops by transparencySpeed per frame with no
		// time scaling, and objects without a renderer are skipped.
		if (childZ >= playerZ - distance && childZ <= playerZ + distance) 
		{
			Renderer r = child.gameObject.renderer;
			if (r == null)
			{
				return;
			}

			Color color = r.material.color;
			Color nextColor = new Color(color.r, color.g, color.b, color.a - transparencySpeed);
			child.gameObject.renderer.material.color = nextColor;
		}
	}
}
