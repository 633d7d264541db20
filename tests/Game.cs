using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh engine, data folder and saved state, with the example's scenes.
/// </summary>
public static class Game {
	static bool registered;

	public static string Data { get; private set; }

	/// <summary>A fresh start; files saved now are what the game finds at launch.</summary>
	public static void Fresh() {
		Host.Reset();
		if (!registered) {
			Scenes.Register();
			registered = true;
		}
		Data = Path.Combine(Path.GetTempPath(), "zigzag-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Data);
		GSettings.instance = new GSettings();
		Scores.instance = new Scores();
		Achievements.instance = new Achievements();
		LevelScore.instance = new LevelScore();
		typeof(InAppPurchasing).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>Launches from the Splash scene and runs until GameCore has started.</summary>
	public static void Launch(float seconds = 0.1f) {
		SceneManager.LoadScene("Splash");
		Host.Run(seconds);
	}

	public static void Start() {
		Fresh();
		Launch();
	}

	/// <summary>The level menu's entry for that level.</summary>
	public static ListedLevel Listed(string level) {
		return Array.Find(Scenes.Get<RectTransform[]>(Find<LevelMenuScript>(true), "levelList"), entry => entry.name == level).GetComponent<ListedLevel>();
	}

	/// <summary>Starts GameCore with the listed level accepted, as the level menu does.</summary>
	public static void StartLevel(string level) {
		Start();
		Listed(level).Press();
		LevelDescPopup.instance.Accept();
		Host.Run(0.3f);
		Assert.Equal(level, CurrentLevelInfo.instance.levelName);
	}

	/// <summary>The component of that type, on an inactive object too when asked.</summary>
	public static T Find<T>(bool inactive = false) where T : Component {
		GameObject found = Host.objects.Find(go => go.GetComponent<T>() != null && (inactive || go.activeInHierarchy));
		return found == null ? null : found.GetComponent<T>();
	}

	public static string Text(object target, string field) {
		return Scenes.Get<UnityEngine.UI.Text>(target, field).text;
	}

	/// <summary>Calls a private method of a script, as the engine or a UI event would.</summary>
	public static object Call(object target, string method, params object[] args) {
		return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
	}

	/// <summary>The line's tip touches the trigger, as the engine's physics would report it.</summary>
	public static void Touch(Component trigger) {
		trigger.SendMessage("OnTriggerEnter", HitHandler.instance.GetComponent<Collider>());
	}

	/// <summary>What the action prints.</summary>
	public static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		}
		finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>Ends the round on an obstacle and runs until the game-over menu is in.</summary>
	public static GameOverMenuScript Die() {
		GameObject obstacle = new GameObject("Obstacle");
		obstacle.AddComponent<HitObject>();
		Touch(obstacle.GetComponent<HitObject>());
		return MenuIn();
	}

	public static GameOverMenuScript MenuIn() {
		GameOverMenuScript menu = Find<GameOverMenuScript>();
		Host.Run(2f);
		Assert.True(Scenes.Get<UnityEngine.UI.Button[]>(menu, "buttons")[0].interactable);
		return menu;
	}
}
