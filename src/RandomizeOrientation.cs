/*
 * At Start, flips the object 180 degrees on z half of the time.
 */
using UnityEngine;

public class RandomizeOrientation : MonoBehaviour
{
  private void Start()
  {
    transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 2) == 0 ? 0 : 180);
  }
}
