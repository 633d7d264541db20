/*
 * Holds a level list entry's settings and, when pressed, hands itself to the shared description
 * popup before showing it.
 */
using UnityEngine;

public class ListedLevel : MonoBehaviour
{

	public CurrentLevelInfo.LevelTypes type;
	[TextArea]
	public string desc;
	public int maxAttainableScore;
	public bool hasLeaderboard;
	public string leaderboardID;

	public void Press(){
		LevelDescPopup.instance.listedLevel = this;
		LevelDescPopup.instance.gameObject.SetActive(true);
	}

}
