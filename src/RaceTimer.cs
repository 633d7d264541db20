using UnityEngine;

/// <summary>
/// Adds frame time to the race time while enabled. ScoreKeeper enables it for race levels and
/// destroys it when the level finishes.
/// </summary>
public class RaceTimer : MonoBehaviour {

	// Keep track of the race time
	void Update () {
		ScoreKeeper.instance.raceTime += Time.deltaTime;
	}
}
