using UnityEngine;
using UnityEngine.UI;

public class ShowInstructions : MonoBehaviour {

	[SerializeField] GameObject instructionsOverlay;
	[SerializeField] Button hideInstructions;

	void Start () {
		// If statement that only activates once. Check it's the first start, if the instructions are already shown and that it's the first time going through the zig zag track
		if (GSettings.instance.startCount == 1 && !GSettings.instance.instructionsShown && Scores.instance.score == 0) {
			GSettings.instance.instructionsShown = true;
			instructionsOverlay.SetActive(true);
		}
		else {
			// In every other case the component removes itself, so this check never runs again for
			// this object.
			Destroy(this);
		}
	}
}
