/*
 * Makes the renderers of this object's children and grandchildren fully transparent at start, then
 * raises their alpha while they are near the player along z. Nothing fades until SetProperties
 * supplies a nonzero speed, because Update returns while fadeInSpeed is 0.
 */
using UnityEngine;

public class FadeInAction : MonoBehaviour 
{

	float distance;
	float fadeInSpeed;
	GameObject player;

	// Use this for initialization
	void Start () 
	{
		player = GameObject.FindWithTag("Player");
		// Only direct children and their children are visited; deeper descendants keep their
		// alpha.
		foreach (Transform child in transform) 
		{
			StartInvisible(child);
			foreach (Transform grandchild in child.transform) 
			{
				StartInvisible(grandchild);
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (fadeInSpeed == 0) 
		{
			return;
		}

		float playerZ = player.transform.position.z;
		foreach (Transform child in transform) 
		{
			FadeIn(child, playerZ);
			foreach (Transform grandchild in child.transform) 
			{
				FadeIn(grandchild, playerZ);
			}
		}
	}

	public void SetProperties(float distance, float fadeInSpeed) 
	{
		this.distance = distance;
		this.fadeInSpeed = fadeInSpeed;
	}

	void StartInvisible(Transform child) 
	{
		// Objects without a renderer are skipped.
		Renderer r = child.gameObject.renderer;
		if (r == null)
		{
			return;
		}

		Color nextColor = child.gameObject.renderer.material.color;
		nextColor.a = 0.0f;
		child.gameObject.renderer.material.color = nextColor;
	}

	void FadeIn(Transform child, float playerZ)
	{
		float childZ = child.transform.position.z;
		// The window is inclusive: with distance 10 and player z 50, objects from z 40 to 60 fade
		// in. Alpha grows by fadeInSpeed per frame with no time scaling.
		if (childZ >= playerZ - distance && childZ <= playerZ + distance) 
		{
			Renderer r = child.gameObject.renderer;
			if (r == null)
			{
				return;
			}

			Color color = r.material.color;
			Color nextColor = new Color(color.r, color.g, color.b, color.a + fadeInSpeed);
			child.gameObject.renderer.material.color = nextColor;
		}

	}
}
