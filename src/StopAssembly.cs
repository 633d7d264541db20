/*
 * When the player enters the trigger, it stops the level's camera following, then removes itself.
 */
using UnityEngine;

public class StopAssembly : MonoBehaviour {
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {

			CurrentLevelInfo.instance.moveCamera.enabled = false;
			
			Destroy(gameObject);
		}
	}
}
