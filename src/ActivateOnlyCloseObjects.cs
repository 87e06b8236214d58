using UnityEngine;

/// <summary>
/// Each frame enables only track pieces near the player's Z and disables the rest.
/// </summary>
public class ActivateOnlyCloseObjects : MonoBehaviour {
	
	/*
	We use this script to control if the objects current loaded in the screen are inside a minimum viewing distance.
	This way we keep the performance high, because we don't need to show more objects than what is needed for the current gameplay
	*/

	private float distance;
	private GameObject trackGenerated;
	private GameObject player;

	void Start () {
		// Read once at Start, so the level's viewDistance must already be set.
		distance = LevelProperties.viewDistance;
		player = GameObject.FindWithTag("Player");
		trackGenerated = GameObject.FindWithTag("TrackGenerated");
	}

	void Update () {
		ActivateCloseTrackPartsAndDeactivateTheRest();
	}

	void ActivateCloseTrackPartsAndDeactivateTheRest () {

		if (player == null) {
			return;
		}

		float playerAheadZSoFar = player.transform.position.z;
		// Keeps 20 more units behind the player than ahead. With viewDistance 29 and the player at
		// z 100, pieces from 51 to 129 stay active.
		float minimumZ = playerAheadZSoFar - distance - 20;
		float maximumZ = playerAheadZSoFar + distance;
		float currentTrackZ ;

		// Only direct children of TrackGenerated are checked, and each is checked by its pivot Z
		// alone.
		foreach (Transform trackPart in trackGenerated.transform) {
			currentTrackZ = trackPart.transform.position.z;
			if (currentTrackZ < minimumZ || currentTrackZ > maximumZ) {
				trackPart.gameObject.SetActive(false);
			}
			else {
				trackPart.gameObject.SetActive(true);
			}
		}
	}
}
