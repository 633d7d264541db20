/*
 * Starts a run when the play button is pressed.
 */
using UnityEngine;
using DG.Tweening;

public class PressPlay : MonoBehaviour
{

	[SerializeField]
	private GameObject helpButton;
	[SerializeField]
	private GameObject menuButton;
	[SerializeField]
	private GameObject controls;

	[SerializeField]
	private ScoreKeeper scoreKeeper;

	[SerializeField]
	private AudioSource playSFX;

	[SerializeField]
	private AchievementManager achievementManager;

    [SerializeField]
    private CanvasGroup scoreImageCG;

	/// <summary>
	/// Hides the play, help and menu buttons, shows the controls, starts ZigZag's movement, the
	/// score keeper, the background colour and the life clock, and fades in the score image.
	/// </summary>
	public void Play(){
		this.gameObject.SetActive(false);
		helpButton.SetActive(false);
		menuButton.SetActive(false);
		controls.SetActive(true);
		ZigZag.instance.Play();
		scoreKeeper.enabled = true;
		playSFX.Play();

		// Achievement tracking runs only in the Survival level.
		if(CurrentLevelInfo.instance.levelName == "Survival"){
			achievementManager.Play();
		}

		BackgroundColour.instance.enabled = true;

		LifeStats.instance.StartClock();

        scoreImageCG.DOFade(1f,0.5f).SetEase(Ease.OutExpo);
	}

}
