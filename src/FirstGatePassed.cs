/*
 * Marks on ZigZag that the first gate is passed once the player enters this trigger.
 */
using UnityEngine;

public class FirstGatePassed : MonoBehaviour
{
  private void OnTriggerEnter(Collider other)
  {
    if(other.tag == "Player")
    {
      ZigZag.instance.firstGatePassed = true;
    }
  }
}
