/*
 * Sets the camera viewport to keep a 9:16 aspect. Taller screens get bands at top and bottom, and
 * wider ones get bands at the sides.
 */
using UnityEngine;
public class ForceCameraAspect : MonoBehaviour {
   
 void Start() {
     float targetAspect = (float)Screen.width / Screen.height;
     float initialFov = 0.5625f; // Only want it at a minimum of 16:9
     float constantWidthFov = targetAspect / initialFov;
     Camera cam = GetComponent<Camera>();
     // At 1080x2400 the aspect is 0.45, so 0.45/0.5625 = 0.8. That gives height 0.8 and y 0.1.
     if(constantWidthFov < 1.0f) {
		Rect rect = cam.rect;
		rect.width = 1.0f;
		rect.height = constantWidthFov;
		rect.x = 0;
		rect.y = (1.0f - constantWidthFov)/2.0f;
		cam.rect = rect;
 } else {
		// At 1920x1080 the ratio is about 3.16, so the width is 0.316 and x is 0.342.
		float constantHeightFov = 1.0f / constantWidthFov;
		Rect rect = cam.rect;
		rect.width = constantHeightFov;
		rect.height = 1.0f;
		rect.x = (1.0f - constantHeightFov)/2.0f;
		rect.y = 0;
		cam.rect = rect;
		}
     }
}
