/*
 * Singleton that counts taps, opened gates, portals and whole seconds alive. StartClock must be
 * called for lifeTime to advance, and GetAPM divides taps by seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LifeStats : MonoBehaviour
{
  public static LifeStats instance { get; private set; }
  public int tapCount = 0;
  public int lifeTime = 0;
  public int gatesOpened = 0;
  public int portalsTaken = 0;

  private void Awake()
  {
    instance = this;
  }

  public void StartClock()
  {
    StartCoroutine(Clock());
  }

  private IEnumerator Clock()
  {
    while (true)
    {
      yield return new WaitForSeconds(1);
      lifeTime++;
    }
  }

  public float GetAPM()
  {
    // Returns 0 rather than dividing by zero seconds before the first tick.
    if (tapCount == 0 || lifeTime == 0)
      return 0;
    // Divided as floats: 90 taps over 60 seconds gives 1.5.
    return (float)tapCount / lifeTime;
  }
}
