/*
 * Holds the score and race state for one play scene. Start chooses a coroutine by level type: Race
 * enables RaceTimer and counts whole seconds, and every other type runs Points. FinishLevel stops
 * the timer, sets levelFinished and rounds the race time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreKeeper : MonoBehaviour {
	public int score;
	public bool earningScore;
	public Text scoreText;
	public bool playing;
	public bool levelFinished;
	public float raceTime;
	[SerializeField] RaceTimer raceTimer;

	
	public static ScoreKeeper instance { get; private set; }

	void Awake () {
		instance = this;
	}

	void Start () {
		switch (CurrentLevelInfo.instance.type) {

		case CurrentLevelInfo.LevelTypes.Points:

			StartCoroutine(Points());
			break;

		case CurrentLevelInfo.LevelTypes.Race:
			
			StartCoroutine(Race());
			break;

		case CurrentLevelInfo.LevelTypes.Dodge:

			StartCoroutine(Points());
			break;

		default:

			StartCoroutine(Points());
			break;
		}
	}

	IEnumerator Points() {
		playing = true;

		while (playing) {
			// This adds one point per 0.25 s tick while earningScore is true, so four points per
			// second. The text refreshes on every tick even when no points are earned.
			yield return new WaitForSeconds(0.25f);

			if (earningScore) {
				score++;
			}
			scoreText.text = score.ToString();
		}
	}

	IEnumerator Race() {
		raceTimer.enabled = true;

		// The on-screen counter is kept separately from raceTime. After 3.7 s it shows 3, while
		// raceTime holds 3.7.
		int currentTime = 0;

		while (true) {
			yield return new WaitForSeconds(1);
			currentTime++;
			scoreText.text = currentTime.ToString();
		}
	}

	public void FinishLevel() {
		raceTimer.enabled = false; // Destroy only takes effect after this frame's updates
		Destroy(raceTimer); // Stop the timer
		levelFinished = true;

		if (CurrentLevelInfo.instance.type == CurrentLevelInfo.LevelTypes.Race) { // Round off the time if the type of level is race
			// For example, 12.3456 becomes 12.35.
			raceTime = (float)System.Math.Round(raceTime, 2);
		}
	}
}
