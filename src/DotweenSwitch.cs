using UnityEngine;

[RequireComponent(typeof(AudioSource), typeof(ParticleSystem), typeof(MeshRenderer))]
[RequireComponent(typeof(SphereCollider))]

/// <summary>
/// The dotween tween switch basically turns on/off off
/// different dotween tweeners
/// </summary>
public class DotweenSwitch : MonoBehaviour
{
  public enum TweenType
  {
    Move,
    Rotate,
    Scale,
  }
  public TweenType type;
  public DotweenMover dotweenMover;
  public DotweenRotater dotweenRotater;
  public DotweenScaler dotweenScaler;
  public DotweenMover[] multiMovers;
  public DotweenRotater[] multiRotaters;
  public DotweenScaler[] multiScalers;
  public bool stopOrPlay;
  public bool multiple;
  public ParticleSystem pickupFX;
  public AudioSource soundFX;
  public MeshRenderer thisMR;
  public SphereCollider thisC;
  private void OnTriggerEnter(Collider other)
  {
    if(other.tag == "Player")
    {
      switch (type)
      {
        case TweenType.Move:
          // True plays the targets and false stops them; multiple selects the array instead of the
          // single reference.
          if (stopOrPlay)
          {
            if(multiple)
            {
              for(int i = 0; i < multiMovers.Length; i++)
              {
                multiMovers[i].Play();
              }
            }
            else
              dotweenMover.Play();
          }
          else
            if (multiple)
          {
            for (int i = 0; i < multiMovers.Length; i++)
            {
              multiMovers[i].Stop();
            }
          }
          else 
            dotweenMover.Stop();
          break;
        case TweenType.Rotate:
          if (stopOrPlay)
          {
            if (multiple)
            {
              for (int i = 0; i < multiRotaters.Length; i++)
              {
                multiRotaters[i].Play();
              }
            }
            else
              dotweenRotater.Play();
          }
          else
            if (multiple)
          {
            for (int i = 0; i < multiRotaters.Length; i++)
            {
              multiRotaters[i].Stop();
            }
          }
          else
            dotweenRotater.Stop();
          break;
        case TweenType.Scale:
          if (stopOrPlay)
          {
            if (multiple)
            {
              for (int i = 0; i < multiScalers.Length; i++)
              {
                multiScalers[i].Play();
              }
            }
            else
              dotweenScaler.Play();
            // This break leaves the switch early but the effects below still run, as in the other
            // cases.
            break;
          }
          else
            if (multiple)
          {
            for (int i = 0; i < multiScalers.Length; i++)
            {
              multiScalers[i].Stop();
            }
          }
          else
            dotweenScaler.Stop();
          break;
      }
      soundFX.Play();
      thisMR.enabled = false;
      thisC.enabled = false;
      // The pickup drops slightly and unparents so its particles stay in place if the parent moves
      // or is destroyed.
      transform.position -= new Vector3(0, 0.3f, 0);
      transform.SetParent(null);
      pickupFX.Play();
      // The one second delay lets the sound and particles finish.
      Destroy(this.gameObject, 1f);
    }
  }
}
// Profile
// * Have this script on a power up with it's target pointing towards some other DotweenRotater, DotweenScaler or DotweenMover object somewhere
// * The power up will stop the action of whatever it points to, or play it
// * You can also have unique sound FX and particles for your pick up objects
