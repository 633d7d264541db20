using UnityEngine;

public class SwitchHit : MonoBehaviour {
    [SerializeField] GameObject triggerTarget;
    [SerializeField] string functionCalled;

    /// <summary>
    /// Fires once: the collider is disabled and the component removed after the first player hit.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.tag != "Player") {
            return;
        }

        // Disable the collider so nothing else can enter it
        gameObject.GetComponent<Collider>().enabled = false;

        // Call the function
        triggerTarget.SendMessage(functionCalled);

        // Delete this part of the script since it's finished
        Destroy(this);
    }
}
