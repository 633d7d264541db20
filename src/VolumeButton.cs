/*
 * Keeps the speaker icons and AudioListener volume in step with GSettings.mute. Start shows the
 * icon for the saved state, and ToggleMute swaps the icon, the volume and the flag.
 */
using UnityEngine;

public class VolumeButton : MonoBehaviour
{

    [SerializeField]
    private GameObject volumeOff;
    [SerializeField]
    private GameObject volumeOn;

    void Start(){
        if(GSettings.instance.mute){
            volumeOff.SetActive(true);
        }
        else{
            volumeOn.SetActive(true);
        }
    }

    public void ToggleMute(){
        // Unmutes: shows the on icon and restores full volume.
        if(GSettings.instance.mute){
            volumeOff.SetActive(false);
            volumeOn.SetActive(true);
            AudioListener.volume = 1f;
        }
        if(!GSettings.instance.mute){
            volumeOff.SetActive(true);
            volumeOn.SetActive(false);
            AudioListener.volume = 0f;
        }

        // The flag flips only after both checks, so exactly one branch runs per call.
        GSettings.instance.mute = !GSettings.instance.mute;
    }

}
