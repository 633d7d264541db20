/*
 * When the player touches this pickup, it plays every linked gate mover, plays its sound and
 * particles, hides itself and disables its collider, sinks by 0.3 and counts one more opened gate.
 */
using UnityEngine;

public class GateOpener : MonoBehaviour
{
  [SerializeField] private DotweenMover[] gates;
  [SerializeField] private ParticleSystem openGateFX;
  [SerializeField] private AudioSource soundFX;
  [SerializeField] private MeshRenderer thisMR;
  [SerializeField] private SphereCollider thisC;

  private void OnTriggerEnter(Collider other)
  {
    if (other.tag == "Player")
    {
      for (int i = 0; i < gates.Length; i++)
      {
        gates[i].Play();
      }
      soundFX.Play();
      thisMR.enabled = false;
      thisC.enabled = false;
      transform.position -= new Vector3(0, 0.3f, 0);
      openGateFX.Play();
      LifeStats.instance.gatesOpened++;
    }
  }
}
