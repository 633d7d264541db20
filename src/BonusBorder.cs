/*
 * Trigger zone that turns score earning on while the player is inside it and off when they leave,
 * swapping the border's material to show which state is active.
 */
using UnityEngine;

public class BonusBorder : MonoBehaviour
{
  [SerializeField] private Renderer currentRenderer;
  [SerializeField] private Material inactiveMat;
  [SerializeField] private Material activeMat;
  [SerializeField] private AudioSource soundFX;

	private void OnTriggerEnter(Collider other)
	{
    if(other.tag == "Player")
    {
      ScoreKeeper.instance.earningScore = true;
      currentRenderer.material = activeMat;
    }
	}

	private void OnTriggerExit(Collider other)
	{
    if(other.tag == "Player")
    {
      ScoreKeeper.instance.earningScore = false;
      currentRenderer.material = inactiveMat;
    }
  }
}
