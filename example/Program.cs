using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for one Survival round: loads the Splash scene, runs frames of 1/60 s and
/// plays as a player would, then prints what the game-over screen shows. Physics is not rebuilt,
/// so the contacts are delivered here as the engine would send them.
/// </summary>
public static class Program {
	public static int Main() {
		Scenes.Register();
		SceneManager.LoadScene("Splash");
		Host.Run(0.5f);

		Collider tip = HitHandler.instance.GetComponent<Collider>();
		UnityEngine.Object.FindObjectsOfType<PressPlay>()[0].Play();
		for (int frame = 1; frame <= 60 * 20 && !Scenes.Get<GameObject>(HitHandler.instance, "gameOverMenu").activeSelf; frame++) {
			if (frame % 30 == 0) {
				ZigZag.instance.Switch();
			}
			if (frame == 30) {
				UnityEngine.Object.FindObjectsOfType<StartAssembly>()[0].SendMessage("OnTriggerEnter", tip);
				UnityEngine.Object.FindObjectsOfType<BonusBorder>()[0].SendMessage("OnTriggerEnter", tip);
			}
			if (frame % 60 == 0) {
				// The spawner ahead of the camera passes the next marker each second.
				UnityEngine.Object.FindObjectsOfType<SpawnNextObject>()[0].SendMessage("OnTriggerEnter", SpawnSystem.instance.GetComponent<Collider>());
			}
			if (frame >= 60 * 6) {
				// Touches the first spawned obstacle.
				foreach (HitObject obstacle in UnityEngine.Object.FindObjectsOfType<HitObject>()) {
					if (obstacle.action == HitObject.Action.Die) {
						obstacle.SendMessage("OnTriggerEnter", tip);
						break;
					}
				}
			}
			Host.Step();
		}

		GameOverMenuScript gameOver = UnityEngine.Object.FindObjectsOfType<GameOverMenuScript>()[0];
		Button[] buttons = Scenes.Get<Button[]>(gameOver, "buttons");
		while (!buttons[0].interactable && Time.time < 60f) {
			Host.Step();
		}
		Console.WriteLine("Game over");
		Console.WriteLine("  score: " + Scenes.Get<Text>(gameOver, "scoreText").text);
		Console.WriteLine("  best: " + Scenes.Get<Text>(gameOver, "bestScoreText").text);
		Console.WriteLine("  level: " + Scenes.Get<Text>(gameOver, "levelLabel").text);
		Console.WriteLine("  new high score: " + (Scenes.Get<GameObject>(gameOver, "highScoreLabel").activeSelf ? "yes" : "no"));
		return buttons[0].interactable ? 0 : 1;
	}
}
