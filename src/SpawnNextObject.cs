/*
 * Spawns the next object when the SpawnSystem-tagged collider touches this marker, then removes
 * the marker.
 */
using UnityEngine;

public class SpawnNextObject : MonoBehaviour
{
  void OnTriggerEnter(Collider other)
  {
    if (other.tag == "SpawnSystem")
    {
      SpawnSystem.instance.Spawn();
      Destroy(this.gameObject);
    }
  }
}
