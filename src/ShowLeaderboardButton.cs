using UnityEngine;
using GooglePlayGames;

public class ShowLeaderboardButton : MonoBehaviour {

	// This script is attached to the button, so call the Show Leaderboard functions from that button
	public void ShowLeaderboard() {

		/*  
		Make sure the user is signed into play games. If he is, show him the leaderboard UI. If he isn't (maybe he signed out), pop their sign in menu back up, and continue to leaderboards if 
		they sign in successfully
		*/
		if (Social.localUser.authenticated) {      
			// When already signed in, the leaderboard opens straight away.
			PlayGamesPlatform.Instance.ShowLeaderboardUI(CurrentLevelInfo.instance.leaderboardID);
		}
		else {
			 // If sign-in fails, nothing is shown. If it succeeds, automatic sign-in is switched
			 // on before the leaderboard opens.
			 Social.localUser.Authenticate((bool success) => {
				if (success) {
					GSettings.instance.gPlayAutomaticLogin = true;
			 		PlayGamesPlatform.Instance.ShowLeaderboardUI(CurrentLevelInfo.instance.leaderboardID);
				}
			});
		}
	}

	/*
	 *  You can't access the currently shown level leaderboard id form the button press, as it's created moving to the leaderboards screen, showing the levels first.
	 * So, instead of attaching this to the button, call this if the player is currently watching levels on the leaderboards screen, and then pressing the button.
	 * That way we can reference the the levelInfo of the level that is currently highlighted on the leaderboard screen.
	 */
	public void ShowListedLevelLeaderboard() {

		if (Social.localUser.authenticated) {      
			PlayGamesPlatform.Instance.ShowLeaderboardUI(LevelDescPopup.instance.listedLevel.leaderboardID);
		}
		else {
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					GSettings.instance.gPlayAutomaticLogin = true;
					PlayGamesPlatform.Instance.ShowLeaderboardUI(LevelDescPopup.instance.listedLevel.leaderboardID);
				}
			});
		}
	}
}
