using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class GameOverMenuScript : MonoBehaviour {
	[SerializeField] CanvasGroup backgroundOverlay;
	[SerializeField] RectTransform[] menuItems;
	[SerializeField] Button[] buttons;
	[SerializeField] Text scoreText;
	[SerializeField] Text bestScoreText;
	[SerializeField] GameObject highScoreLabel;
	[SerializeField] RectTransform[] underButtons;
	[SerializeField] Vector2[] underButtonPositions;
	[SerializeField] GameObject noAdsButton;
	[SerializeField] LevelMenuScript levelMenuScript;
	[SerializeField] Text levelLabel;


	void Start () {
		StartCoroutine(StartActions());
		levelMenuScript.gameOverMenuNav = true;
	}

	void OnEnable() {
		if (CurrentLevelInfo.instance.levelName != "Survival") {
			levelLabel.text = CurrentLevelInfo.instance.levelName;
		}
		else {
			levelLabel.text = "Survival";
		}
	}
	
	IEnumerator StartActions () {

		// Ads and results wait until the menu has finished moving in.
		yield return new WaitForSeconds(0.5f);		// Let the screen finish moving for a bit
		
		if (GSettings.instance.showAds) {
			AdLoader.instance.ShowBannerAd(); 		// Show banner ad
			noAdsButton.SetActive(true);			// Enable the ad remove button
			// The return value is ignored, because the 90-second gap may skip the interstitial.
			AdLoader.instance.ShowInterstitialAd();	// Show Interstitial
		}
		
		backgroundOverlay.gameObject.SetActive(true); // Need to dim the background
		backgroundOverlay.DOFade(0.4f, 1).SetEase(Ease.OutExpo);


		// Set the score/time logic depending on the level that was played. 
		if (CurrentLevelInfo.instance.levelName == "Survival") {

			// Survival always reports to one fixed leaderboard and is never gated by
			// hasLeaderboard.
			if (Social.localUser.authenticated && ScoreKeeper.instance.score > 0) { // If we're signed in and your score is above 0, publish your score
				Social.ReportScore(ScoreKeeper.instance.score, "YOUR_ENDLESS_LEADERBOARD_ID", success => {}); // Upload to leaderboard
			}

			scoreText.text = ScoreKeeper.instance.score.ToString();   // Score achieved this round
			// Read before it is overwritten below, so the old best is what gets shown.
			bestScoreText.text = Scores.instance.score.ToString();		// Before overwriting score that we no longer need, load it to display as the players best score
			
			// Save endless score if it's higher than it was before
			if (ScoreKeeper.instance.score > Scores.instance.score) {
				Scores.instance.score = ScoreKeeper.instance.score; // Save the score just achieved in the save and the global scores script
				SaveAndLoad.SaveScore();
				highScoreLabel.SetActive(true);
			}
		}
		else {
			// The returned flag says whether a saved score exists. LevelScore.instance.score is
			// then used as the previous best.
			bool saveExists = SaveAndLoad.LoadLevelScore(CurrentLevelInfo.instance.levelName);

			switch (CurrentLevelInfo.instance.type) {

				case CurrentLevelInfo.LevelTypes.Points:    // Achieved a certain amount of points without dying
				
					scoreText.text = ScoreKeeper.instance.score.ToString() + " / " +CurrentLevelInfo.instance.maxAttainableScore;
					bestScoreText.text = LevelScore.instance.score.ToString() + " / " +CurrentLevelInfo.instance.maxAttainableScore;

					// Post the score to Google leaderboard
					if (CurrentLevelInfo.instance.hasLeaderboard && Social.localUser.authenticated && ScoreKeeper.instance.score > 0) { 
						Social.ReportScore(ScoreKeeper.instance.score, CurrentLevelInfo.instance.leaderboardID, success => {});
					}

					// Save Game if ScoreKeeper.instance.score is higher
					if (ScoreKeeper.instance.score > LevelScore.instance.score) {
						LevelScore.instance.score = ScoreKeeper.instance.score;
						SaveAndLoad.SaveLevelScore(CurrentLevelInfo.instance.levelName);
						highScoreLabel.SetActive(true);
					}

				break;

				case CurrentLevelInfo.LevelTypes.Race:  // Get to the end of the level (race)

					// If there is a saved time, display it
					if (!saveExists) {
						bestScoreText.text = "-";
					}
					else {
						bestScoreText.text = LevelScore.instance.score + "s";
					}
					

					// If the level is believed completed, submit the race time as our score
					if (ScoreKeeper.instance.levelFinished) { // To many seconds gives to small of a numbe, so times it by a thousand, to submit ms instead
						if (CurrentLevelInfo.instance.hasLeaderboard && Social.localUser.authenticated) {
							// The time is sent in milliseconds as a whole number, for example
							// 12.35 seconds becomes 12350.
							Social.ReportScore(System.Convert.ToInt64(ScoreKeeper.instance.raceTime * 1000), CurrentLevelInfo.instance.leaderboardID, success => {});
						}

						scoreText.text = ScoreKeeper.instance.raceTime + "s";

						// If there is no save game, or if the racetime is less than the one you got before, it's a new highscore/new record saved
						if (ScoreKeeper.instance.raceTime < LevelScore.instance.score || !saveExists) {
							LevelScore.instance.score = ScoreKeeper.instance.raceTime;
							SaveAndLoad.SaveLevelScore(CurrentLevelInfo.instance.levelName);
							highScoreLabel.SetActive(true);
						}
					}
					else {
						scoreText.text = "Failed";
					}
				break;

				case CurrentLevelInfo.LevelTypes.Dodge: // Dodge all - don't hit an obstacle
			
					// If there is a previous score, show this instead of 0
					if (saveExists) {
						// A saved score of 0 means no obstacles were hit.
						if(LevelScore.instance.score == 0) {
							bestScoreText.text = "FLAWLESS";
						}
						else {
							bestScoreText.text = LevelScore.instance.score.ToString();
						}
					}
					else {
						bestScoreText.text = "-";
					}

					if (ScoreKeeper.instance.levelFinished) {
						// Unlike the other modes, this reports without checking hasLeaderboard.
						if (Social.localUser.authenticated) {
							Social.ReportScore(ScoreKeeper.instance.score, CurrentLevelInfo.instance.leaderboardID, success => {}); // Post the score to Google leaderboard
						}
						if (ScoreKeeper.instance.score == 0) {
							scoreText.text = "FLAWLESS";
						}
						else {
							scoreText.text = ScoreKeeper.instance.score.ToString();
						}

						// If there is no save game or fewer obstacles were hit, it's a new highscore/new record saved
						if (ScoreKeeper.instance.score < LevelScore.instance.score || !saveExists) { // Also covers checking if there is a saved game                            
							LevelScore.instance.score = ScoreKeeper.instance.score;
							SaveAndLoad.SaveLevelScore(CurrentLevelInfo.instance.levelName);
							highScoreLabel.SetActive(true);
						}
					}
					else {
						scoreText.text = "Failed";
					}
				break;

			}

		}

		// Animate everything in!
		for (int i = 0; i < menuItems.Length; i++) {
			if (menuItems[i].gameObject.activeInHierarchy) {		// No point trying to animate objects that aren't in the scene
				
				// The container named "Buttons" slides vertically and then brings in the
				// under-buttons. All other items slide in horizontally, staggered 0.075 seconds
				// apart.
				if (menuItems[i].name == "Buttons") {
					menuItems[i].DOAnchorPosY(-170, 1f, true).SetEase(Ease.OutCubic); 	// Buttons are special, because they also load under buttons after
					StartCoroutine(UnderButtonSetup());
					yield return new WaitForSeconds(0.075f);
				}
				else {
					menuItems[i].DOAnchorPosX(0, 1f).SetEase(Ease.OutCubic);
					yield return new WaitForSeconds(0.075f);
				}
			}
		}

		// Make the buttons interactable
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].interactable = true;
		}
	}
	
	IEnumerator UnderButtonSetup() {

		yield return new WaitForSeconds(0.7f);
		
		// underButtonPositions must have at least as many entries as underButtons.
		for (int i = 0; i < underButtons.Length; i++) {
			if (underButtons[i].gameObject.activeInHierarchy) {
				underButtons[i].DOAnchorPos(underButtonPositions[i], 0.4f, false).SetEase(Ease.OutCubic);
			}
		}
	}

	public void NewGame () {
		
		// Locks the buttons so no other action can start during the fade.
		for (int i = 0; i < buttons.Length; i++) { // So you can't push any past this, and miss the transition 
			buttons[i].interactable = false;
		}

		SaveAndLoad.SaveSettings();

		GameFadeOut.instance.NewGame();
	}

	public void ShareButton() {
		
		string shareMessage = MakeShareMessage();

		// Opens the Android share sheet with plain text through an ACTION_SEND intent. This only
		// works on an Android device.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareMessage + " in Line Z! \nGet it on the Play Store - https://play.google.com/store/apps/details?id=com.jaltevik.line");
		
		// Get Current Activity, required for showing the intent
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
	}

	public void ChallengesButton () {

		gameObject.SetActive(false);
		levelMenuScript.gameObject.SetActive(true);		// Go to the challenge mode that was just played

	}

	/// <summary>
	/// A level named Survival with type Points gets the short message, with no level name.
	/// </summary>
	public string MakeShareMessage() {

		switch (CurrentLevelInfo.instance.type) {
			
			case CurrentLevelInfo.LevelTypes.Points:
				if (CurrentLevelInfo.instance.levelName == "Survival") {
					return ("I just scored " + ScoreKeeper.instance.score.ToString());
				}
				return ("I just scored " + ScoreKeeper.instance.score.ToString() + " on the level " + CurrentLevelInfo.instance.levelName);
			case CurrentLevelInfo.LevelTypes.Race: 
				if (ScoreKeeper.instance.levelFinished) {
					return ("I just got a time of " + ScoreKeeper.instance.raceTime + "s on the level " + CurrentLevelInfo.instance.levelName);
				}
				else {
					return ("I'm attempting the race " + CurrentLevelInfo.instance.levelName);
			}
			case CurrentLevelInfo.LevelTypes.Dodge:
				
				if (ScoreKeeper.instance.levelFinished) {
					if (ScoreKeeper.instance.score == 0) {
						return ("I dodged every obstacle in " + CurrentLevelInfo.instance.levelName);
					}
					else {
						return ("I only hit " + ScoreKeeper.instance.score + " obstacles in " + CurrentLevelInfo.instance.levelName);
					}
				}
				else {
					return ("I'm attempting the obstacle course " + CurrentLevelInfo.instance.levelName);
				}
			default:
				return (ScoreKeeper.instance.score.ToString());
		}

	}
}
