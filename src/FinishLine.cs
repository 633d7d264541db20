/*
 * Ends the level through HitHandler when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class FinishLine : MonoBehaviour
{
  private void OnTriggerEnter(Collider other)
  {
    if(other.tag == "Player")
    {
      HitHandler.instance.FinishLevel();
    }
  }
}
