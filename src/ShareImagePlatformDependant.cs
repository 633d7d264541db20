/*
 * Activates the Android share image on Start; the Apple image stays as authored.
 */
using UnityEngine;

public class ShareImagePlatformDependant : MonoBehaviour
{

    [SerializeField]
    private GameObject androidImage;
    [SerializeField]
    private GameObject appleImage;

    void Start(){
        androidImage.SetActive(true);
    }
}
