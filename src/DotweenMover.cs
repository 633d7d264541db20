/*
 * Tweens this object's position with DOTween toward a fixed or offset target, in local or world
 * space, using a preset or custom ease. Start plays it automatically unless autoPlay is cleared,
 * and Stop kills the running tweens on the transform.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Vanilla mover component for Dotween 
/// </summary>
public class DotweenMover : MonoBehaviour
{
  [SerializeField] private bool localMove;
  [SerializeField] private bool additiveCoords;
  [SerializeField] private Vector3 targetLocation;
  [SerializeField] private float duration;
  /// <summary>
  /// Passed to SetLoops unchanged, so in DOTween a value of -1 loops forever.
  /// </summary>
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
    // Additive mode adds the offset to the current position, the local one when localMove is set.
    Vector3 target = targetLocation;
    if (additiveCoords)
    {
      Vector3 curentPos = localMove ? transform.localPosition : transform.position;
      // Example: a current position of (1, 0, 2) plus a targetLocation of (0, 3, 0) gives a target
      // of (1, 3, 2), which is fixed at the moment Play is called.
      target = new Vector3(curentPos.x + targetLocation.x, curentPos.y + targetLocation.y, curentPos.z + targetLocation.z);
    }
    if(localMove)
    {
      if (useCustomEasing)
        transform.DOLocalMove(target, duration).SetEase(customEasing).SetLoops(loops);
      else
        transform.DOLocalMove(target, duration).SetEase(presetEasing).SetLoops(loops);
    }
    else
    {
      if (useCustomEasing)
        transform.DOMove(target, duration).SetEase(customEasing).SetLoops(loops);
      else
        transform.DOMove(target, duration).SetEase(presetEasing).SetLoops(loops);
    }
  }
}
