/*
 * Static helpers for a coin flip, a random -1 or 1, and a lookup of the first direct child with a
 * given name.
 */
using UnityEngine;

public class Utils : MonoBehaviour 
{
	public static bool RandomBool()
	{
		return UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f;
	}

	public static Transform GetChildWithName(Transform parent, string childName)
	{
		foreach (Transform child in parent) {
			if(child.name == childName)
			{
				return child;
			}
		}
		// Returns null when no direct child matches.
		return null;
	}

	public static int RandomSignal()
	{
		return RandomBool() ? -1 : 1;
	}
}
