using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SpeedIndicator : MonoBehaviour {

	[SerializeField] Image start;
	[SerializeField] Image middle;
	[SerializeField] Image finish;
	[SerializeField] RectTransform indicatorBar;
	[SerializeField] AnimationCurve ease;
	[SerializeField] Gradient speedColor = new Gradient();

	void Start() { 
		UpdateIndicator();
	}

	public void UpdateIndicator() {
		// Kills any running size tween so that quick speed changes do not pile up competing
		// tweens.
		indicatorBar.DOKill();
		// Maps speed 2.5 to 0 and speed 9 to 1, so a speed of 5.75 gives 0.5. Speeds outside that
		// range give values outside 0 to 1.
		float speedPercent = (ZigZag.instance.speed - 2.5f) / 6.5f; // Returns the speed from 0 to 1
		
		Color barColor = speedColor.Evaluate(speedPercent); // Convert speed percent to the correct colour
		start.color = barColor;
		middle.color = barColor;
		finish.color = barColor;

		// 289 is the length of the bar at full speed. Set it so it tweens smoothly instead of snapping to each speed
		indicatorBar.DOSizeDelta(new Vector2(289 * speedPercent, 56), 0.3f, false).SetEase(ease);
	}
}
