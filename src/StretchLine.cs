using UnityEngine;

//Stretch line assumes the local z dimension of the line to be 1 unity unit
public class StretchLine : MonoBehaviour {
	public Transform target;
	public Vector3 start;
	Vector3 initialScale;
	
	void Awake() {
		initialScale = transform.localScale;
	}
	
	void Update() {
		
		//place at the midpoint between start and target
		transform.position = (start + target.position) / 2.0f;
		
		//rotate to target point
		transform.LookAt(target.position);
		
		//scale (z stretch) to the proper distance
		Vector3 temp = initialScale;
		temp.z = Vector3.Distance(start, target.position);
		
		transform.localScale = temp;
	}
}
