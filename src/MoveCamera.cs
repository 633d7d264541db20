/*
 * Trails the camera zLock units behind the target in z, fixed at x 0 and height 5, and registers
 * itself with CurrentLevelInfo on Start.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{

    [SerializeField]
    private Transform target;
    public float zLock;

    void Update(){
        // Closes half the remaining gap every frame, so how fast the camera catches up depends on
        // the frame rate.
        transform.position = Vector3.Lerp(transform.position,new Vector3(0f,5f,target.position.z-zLock),0.5f);
    }

    public Vector3 GetPreferredPosition(){
        return new Vector3(0f,5f,target.position.z-zLock);
    }

    void Start(){
        CurrentLevelInfo.instance.moveCamera = this;
    }
}
