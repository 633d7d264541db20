/*
 * Scales this object with DOTween, either to targetSize or to the current localScale plus
 * targetSize, using a preset or custom ease. Start plays it unless autoPlay is cleared, and Stop
 * kills its tweens.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Vanilla scale component for Dotween 
/// </summary>
public class DotweenScaler : MonoBehaviour
{
  [SerializeField] private bool additiveSize;
  [SerializeField] private Vector3 targetSize;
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
    if (additiveSize)
    {
      // Each Play grows the current scale by targetSize once.
      Vector3 additiveTarget = targetSize + transform.localScale;
      // Example: a localScale of (1, 1, 1) with a targetSize of (0.5, 0.5, 0.5) tweens toward
      // (1.5, 1.5, 1.5), and that sum is read when Play runs.
      if (useCustomEasing)
        transform.DOScale(additiveTarget, duration).SetEase(customEasing).SetLoops(loops);
      else
        transform.DOScale(additiveTarget, duration).SetEase(presetEasing).SetLoops(loops);
    }
    else
    {
      if (useCustomEasing)
        transform.DOScale(targetSize, duration).SetEase(customEasing).SetLoops(loops);
      else
        transform.DOScale(targetSize, duration).SetEase(presetEasing).SetLoops(loops);
    }
  }
}
