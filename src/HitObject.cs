/*
 * Trigger on an obstacle or pickup that performs the chosen action through HitHandler or ZigZag
 * when the player enters. Pickups also sink by 0.3, play their particles and hide their mesh.
 */
using UnityEngine;

public class HitObject : MonoBehaviour
{
  public enum Action
  {
    Die,
    Teleport,
    BonusPoints,
    SpeedUp,
    SlowDown
  }
  public Action action;
  public Transform teleportLocation;
  public int bonusAmount = 1;
  private void OnTriggerEnter(Collider other)
  {
    if (other.tag != "Player")
      return;
    switch (action)
    {
      case Action.Die:
        HitHandler.instance.Die();
        break;
      case Action.Teleport:
        // For Teleport, teleportLocation must be assigned, because its position is read here.
        HitHandler.instance.Teleport(teleportLocation.position);
        break;
      case Action.BonusPoints:
        HitHandler.instance.BonusPoints(bonusAmount);
        transform.position -= new Vector3(0, 0.3f, 0);
        GetComponent<ParticleSystem>().Play();
        GetComponent<MeshRenderer>().enabled = false;
        break;
      case Action.SpeedUp:
        ZigZag.instance.SpeedBoost();
        HitHandler.instance.SpeedUpSound();
        transform.position -= new Vector3(0, 0.3f, 0);
        GetComponent<ParticleSystem>().Play();
        GetComponent<MeshRenderer>().enabled = false;
        break;
      case Action.SlowDown:
        ZigZag.instance.CrippleSpeed();
        HitHandler.instance.SlowDownSound();
        transform.position -= new Vector3(0, 0.3f, 0);
        GetComponent<ParticleSystem>().Play();
        GetComponent<MeshRenderer>().enabled = false;
        break;
    }
    // This removes only this component, not the GameObject, so a hit fires once while the
    // particles and the position change remain.
    Destroy(this);
  }
}
