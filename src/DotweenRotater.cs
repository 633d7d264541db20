/*
 * Rotates this object with DOTween, either to the Euler angles in rotationAmount or by adding them
 * on its local axes, using a preset or custom ease. Start plays it unless autoPlay is cleared, and
 * Stop kills its tweens.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Vanilla rotation class based in Dotween
/// </summary>
public class DotweenRotater : MonoBehaviour
{
  [SerializeField] private bool additiveRotation;
  [SerializeField] private Vector3 rotationAmount;
  [SerializeField] private float duration;
  [SerializeField] private int loops;
  [SerializeField] private Ease presetEasing;
  [SerializeField] private bool useCustomEasing;
  [SerializeField] private AnimationCurve customEasing;

  [SerializeField] private bool autoPlay = true;
  private void Start()
  {
    if (autoPlay)
      Play();
  }
  public void Stop()
  {
    transform.DOKill();
  }
  public void Play()
  {
    if (additiveRotation)
    {
      // LocalAxisAdd treats rotationAmount as an amount to turn about the object's local axes, not
      // as a final orientation.
      if (useCustomEasing)
        transform.DORotate(rotationAmount, duration, RotateMode.LocalAxisAdd).SetEase(customEasing).SetLoops(loops);
      else
        transform.DORotate(rotationAmount, duration, RotateMode.LocalAxisAdd).SetEase(presetEasing).SetLoops(loops);
    }
    else
    {
      if (useCustomEasing)
        transform.DORotate(rotationAmount, duration).SetEase(customEasing).SetLoops(loops);
      else
        transform.DORotate(rotationAmount, duration).SetEase(presetEasing).SetLoops(loops);
    }
  }
}
