// Stand-in for the Google Play Games plugin, the sign-in and game service, which is not to be had
// here. Activating it lets Social's sign-in succeed; ShowLeaderboardUI prints the scores that
// Social kept for that board. The types that only the plugin interfaces in src/ name are empty.
using System;
using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		internal static bool activated;

		public static PlayGamesPlatform Instance { get; private set; }

		internal static void Reset() {
			Instance = null;
			activated = false;
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
			Instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate() {
			activated = true;
			return Instance = Instance ?? new PlayGamesPlatform();
		}

		public void ShowLeaderboardUI(string leaderboardId) {
			Social.scores.TryGetValue(leaderboardId ?? "", out var scores);
			Console.WriteLine("Leaderboard " + leaderboardId + ": " + (scores == null ? "no scores" : string.Join(", ", scores)));
		}
	}
}

namespace GooglePlayGames.BasicApi {
	public struct PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() {
				return new PlayGamesClientConfiguration();
			}
		}
	}

	public enum CommonStatusCodes { }
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	public class Invitation { }
}

namespace GooglePlayGames.Native.PInvoke {
	public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api {
	public class Status { }
}
