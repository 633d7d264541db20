// Stand-in for the engine's scene manager and for Social, the sign-in and game-service facade.
// Scenes are registered by the host in build order and built in code. The game service is not to
// be had here: sign-in succeeds once Play Games is activated, scores are kept per leaderboard and
// progress per achievement, and every report answers true.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Social {
		class LocalUser : ILocalUser {
			public bool authenticated { get; set; }

			public void Authenticate(Action<bool> callback) {
				authenticated = GooglePlayGames.PlayGamesPlatform.activated;
				callback(authenticated);
			}
		}

		class Achievement : IAchievement {
			public string id { get; set; }
			public bool completed { get; set; }
		}

		static LocalUser user = new LocalUser();
		internal static Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		internal static Dictionary<string, double> progress = new Dictionary<string, double>();

		public static ILocalUser localUser { get { return user; } }

		internal static void Reset() {
			user = new LocalUser();
			scores.Clear();
			progress.Clear();
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			if (!scores.ContainsKey(board)) {
				scores[board] = new List<long>();
			}
			scores[board].Add(score);
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Social.progress[achievementID] = progress;
			callback(true);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) {
			List<IAchievement> achievements = new List<IAchievement>();
			foreach (KeyValuePair<string, double> kept in progress) {
				achievements.Add(new Achievement { id = kept.Key, completed = kept.Value >= 100 });
			}
			callback(achievements.ToArray());
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface IAchievement {
		string id { get; }
		bool completed { get; }
	}

	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter {
	public class GameCenterPlatform { }
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode {
		Single,
		Additive
	}

	public struct Scene {
		public Scene(int buildIndex, string name) {
			this.buildIndex = buildIndex;
			this.name = name;
		}

		public int buildIndex { get; }
		public string name { get; }

		public static bool operator ==(Scene a, Scene b) {
			return a.buildIndex == b.buildIndex;
		}

		public static bool operator !=(Scene a, Scene b) {
			return !(a == b);
		}
	}

	public static class SceneManager {
		/// <summary>Loads at the end of the running frame, or at once between frames.</summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) {
			Host.loads.Enqueue(new KeyValuePair<string, LoadSceneMode>(sceneName, mode));
			Host.LoadScenes();
		}

		public static Scene GetActiveScene() {
			return Host.activeScene;
		}

		/// <summary>The scene at that place in the build order; 0 is the game's first scene.</summary>
		public static Scene GetSceneAt(int index) {
			return new Scene(index, Host.scenes[index]);
		}
	}
}
