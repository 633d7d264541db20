/*
 * Opens the quit panel when Escape or the Android back key is pressed, and quits the application
 * on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButtonQuit : MonoBehaviour {
	[SerializeField] GameObject quitUI;
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			quitUI.SetActive(true);

		}
	}

	public void Quit() {
		Application.Quit();
	}

}
