/*
 * On Awake, places the object at a random x between -xRange and xRange, or between difXRange[0]
 * and difXRange[1] when differentialMinMax is set, and keeps y and z unchanged.
 */
using UnityEngine;

public class RandomizeXPosition : MonoBehaviour
{
  [SerializeField] private bool differentialMinMax;
  [SerializeField] private bool localPosition;
  /// <summary>
  /// The default of 1.8 gives an x between -1.8 and 1.8.
  /// </summary>
  [SerializeField] private float xRange = 1.8f;
  [SerializeField] private float[] difXRange = new float[2];
  void Awake()
  {
    if(localPosition)
      transform.localPosition = new Vector3(Random.Range(differentialMinMax ? difXRange[0] : -xRange, differentialMinMax ? difXRange[1] : xRange), transform.localPosition.y, transform.localPosition.z);
    else 
      transform.position = new Vector3(Random.Range(differentialMinMax ? difXRange[0] : -xRange, differentialMinMax ? difXRange[1] : xRange), transform.position.y, transform.position.z);
  }
}
