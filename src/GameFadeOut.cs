/*
 * Fades a full-screen image out when the scene starts. NewGame fades it back in and only then
 * loads GameCore.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GameFadeOut : MonoBehaviour {
	[SerializeField] Image fader;
	[SerializeField] AnimationCurve easing;

	public static GameFadeOut instance { get; private set; }

	void Awake () {
		instance = this;
	}

	void Start () {
		if (GSettings.instance.showAds) {
			AdLoader.instance.HideBannerAd();
		}

		fader.DOFade(0, 0.1f).SetEase(easing);
	}

	public void NewGame () {

		// The scene load waits in OnComplete so the screen is fully covered first.
		fader.DOFade(1, 0.1f).SetEase(easing).OnComplete (() => {
			SceneManager.LoadScene("GameCore");
		});

	}	

}
