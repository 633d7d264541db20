/*
 * When the player enters the trigger, it sets and enables camera following, then removes itself so
 * it fires only once.
 */
using UnityEngine;

public class StartAssembly : MonoBehaviour {
	[SerializeField] MoveCamera moveCamera;
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			
			
			// zLock is the player's z minus the camera's z. A camera at 0 with the player at 5
			// gives 5.
			moveCamera.zLock = (moveCamera.gameObject.transform.position.z - HitHandler.instance.gameObject.transform.position.z) * -1f;
			moveCamera.enabled = true;
			Destroy(gameObject);
		}
	}
}
