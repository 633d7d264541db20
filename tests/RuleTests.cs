/*
 * Checks the game's rules, branches and failure paths by driving its scripts in the test host.
 * Each test starts from Game.Fresh, Game.Start or Game.StartLevel, calls methods directly or
 * through reflection, advances time with Host.Run and then asserts on the shared singleton
 * instances and the files saved under Game.Data. Because those singletons are static, the tests
 * depend on the assembly-wide setting that runs them one at a time. The EndLevel and Saved helpers
 * save a best score, play a round to a finish or a crash, and read back what was written.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the features rest on.</summary>
public class RuleTests {
	/// <summary>
	/// A serializable type that the game does not use, so a well-formed stream of it can be offered
	/// to the bundle reader.
	/// </summary>
	[Serializable]
	public class Foreign {
		public int value;
	}

	/// <summary>
	/// A missing file, malformed JSON and a literal null must each make LoadLevelScore return false
	/// and leave the in-memory score at 4.
	/// </summary>
	[Fact]
	public void SaveAndLoad_MissingAndBadFilesKeepTheCurrentValues() {
		Game.Fresh();
		LevelScore.instance.score = 4f;
		Assert.False(SaveAndLoad.LoadLevelScore("Race 1"));
		// Level scores are read from a file named after the level with the .s suffix, inside the
		// folder that Fresh set up.
		File.WriteAllText(Path.Combine(Game.Data, "Race 1.s"), "{ bad");
		Assert.False(SaveAndLoad.LoadLevelScore("Race 1"));
		File.WriteAllText(Path.Combine(Game.Data, "Race 1.s"), "null");
		Assert.False(SaveAndLoad.LoadLevelScore("Race 1"));
		Assert.Equal(4f, LevelScore.instance.score);

		Scores.instance.score = 8;
		Achievements.instance.totalPointsCollected = 9;
		// The score and achievement loaders return nothing, so only the kept values 8 and 9 show
		// that both the bad-JSON and the null cases were rejected.
		File.WriteAllText(Path.Combine(Game.Data, "s.s"), "{ bad");
		File.WriteAllText(Path.Combine(Game.Data, "a.s"), "null");
		SaveAndLoad.LoadScore();
		SaveAndLoad.LoadAchievements();
		Assert.Equal(8, Scores.instance.score);
		Assert.Equal(9, Achievements.instance.totalPointsCollected);
	}

	[Fact]
	public void CloudDataBundle_RefusesOtherTypesDelegatesAndEmptyData() {
		// Null and empty byte arrays must give null without any deserializing.
		Game.Fresh();
		Assert.Null(CloudDataBundle.DeserializeBundle(null));
		Assert.Null(CloudDataBundle.DeserializeBundle(new byte[0]));

		MemoryStream foreign = new MemoryStream();
		new BinaryFormatter().Serialize(foreign, new Foreign());
		// Both streams are valid BinaryFormatter output. One holds a foreign type and the other a
		// lone GSettings, which is a game type but not a bundle, and each must still be refused.
		Assert.Null(CloudDataBundle.DeserializeBundle(foreign.ToArray()));
		MemoryStream settings = new MemoryStream();
		new BinaryFormatter().Serialize(settings, new GSettings());
		Assert.Null(CloudDataBundle.DeserializeBundle(settings.ToArray()));

		// The binder is a private nested type with a non-public constructor, so it is created
		// through reflection with nonPublic set to true.
		SerializationBinder binder = (SerializationBinder)Activator.CreateInstance(typeof(CloudDataBundle).GetNestedType("BundleBinder", System.Reflection.BindingFlags.NonPublic), true);
		string game = typeof(CloudDataBundle).Assembly.FullName;
		Assert.Equal(typeof(GSettings[]), binder.BindToType(game, "GSettings[]"));
		// A delegate type from the game's own assembly and a file type from the core library must
		// both throw, while an array of a game type binds.
		Assert.Throws<SerializationException>(() => binder.BindToType(game, "GooglePlayGames.BasicApi.InvitationReceivedDelegate"));
		Assert.Throws<SerializationException>(() => binder.BindToType(typeof(object).Assembly.FullName, "System.IO.FileInfo"));
		Assert.False(CloudDataBundle.MergeData(null));
	}

	[Fact]
	public void ZigZag_SpeedIsCappedFlooredAndDecays() {
		Game.StartLevel("Race 1");
		// The round is started so that the speed changes run as they would during play.
		Game.Find<PressPlay>().Play();
		ZigZag.instance.speed = 8.8f;
		// Starting from 8.8, a boost is expected to stop at 9, and a second boost plus 3 seconds
		// must still leave it at 9.
		ZigZag.instance.SpeedBoost();
		Assert.Equal(9f, ZigZag.instance.speed);
		ZigZag.instance.SpeedBoost();
		Host.Run(3f);
		Assert.Equal(9f, ZigZag.instance.speed);

		ZigZag.instance.speed = 3f;
		// Crippling 3 is expected to give 2.5. A boost then reads 2.75 after 1.6 seconds and falls
		// back to 2.5 after another 4, when no SpeedDecay coroutine may remain.
		ZigZag.instance.CrippleSpeed();
		Assert.Equal(2.5f, ZigZag.instance.speed);
		ZigZag.instance.SpeedBoost();
		Host.Run(1.6f);
		Assert.Equal(2.75f, ZigZag.instance.speed, 3);
		Host.Run(4f);
		Assert.Equal(2.5f, ZigZag.instance.speed);
		Assert.DoesNotContain(Host.coroutines, coroutine => coroutine.methodName == "SpeedDecay");
	}

	[Fact]
	public void AchievementManager_CountsScoremongerPointsInARolling30SecondWindow() {
		Game.Start();
		AchievementManager.instance.ScoremongerUp(20);
		// The first 20 points are pushed out of the 30-second window, so the second 20 is alone
		// and reports nothing. Adding 10 gives 30 inside the window, which must unlock the
		// achievement.
		Host.Run(30.5f, 0.1f);
		AchievementManager.instance.ScoremongerUp(20);
		Assert.False(Social.progress.ContainsKey("ACHIEVEMENT_ID_SCOREMONGER"));
		AchievementManager.instance.ScoremongerUp(10);
		Assert.True(Achievements.instance.scoremongerUnlocked);
	}

	[Fact]
	public void LifeStats_APMIsAFractionThatDecidesTheAchievement() {
		Game.Start();
		LifeStats.instance.tapCount = 90;
		LifeStats.instance.lifeTime = 60;
		// 90 taps over a lifetime of 60 gives 1.5. That makes GetAPM taps divided by lifeTime,
		// with no scaling to minutes.
		Assert.Equal(1.5f, LifeStats.instance.GetAPM());

		// 210 taps over 60 gives 3.5, which the end-of-game check must treat as enough for the APM
		// achievement.
		LifeStats.instance.tapCount = 210;
		AchievementManager.instance.EndGameAchievementCheck();
		Assert.True(Achievements.instance.apmUnlocked);
	}

	[Fact]
	public void SignIn_CopiesTheReportedAchievementsBackIntoTheFlags() {
		Game.Start();
		Game.Find<PressPlay>().Play();
		Host.Run(30.5f, 0.1f);
		LifeStats.instance.tapCount = 210;
		LifeStats.instance.lifeTime = 60;
		AchievementManager.instance.EndGameAchievementCheck();
		// The flags are replaced with a blank instance, so after sign-in they can only be true if
		// CheckAchievements copied them back from what was reported.
		Achievements.instance = new Achievements();

		GPlayBackgroundLogin.CheckAchievements();
		Assert.True(Achievements.instance.scoreWhatScoreUnlocked);
		Assert.True(Achievements.instance.apmUnlocked);
	}

	[Fact]
	public void AdLoader_ShowsAnInterstitialAtMostOnceIn90Seconds() {
		Game.Start();
		Assert.True(AdLoader.instance.ShowInterstitialAd());
		// After 89 seconds the interstitial is still refused, and at 90.5 seconds it must show
		// again.
		Host.Run(89f, 0.5f);
		Assert.False(AdLoader.instance.ShowInterstitialAd());
		Host.Run(1.5f, 0.5f);
		Assert.True(AdLoader.instance.ShowInterstitialAd());
	}

	// Plays the level to its end, or to an obstacle, after saving the given best.
	static GameOverMenuScript EndLevel(string level, float? best, bool finish, int hits = 0) {
		// The best is saved after StartLevel because its Fresh call moves Game.Data to a new
		// folder, and a save made earlier would not be found.
		Game.StartLevel(level);
		if (best.HasValue) {
			LevelScore.instance.score = best.Value;
			SaveAndLoad.SaveLevelScore(level);
		}
		Game.Find<PressPlay>().Play();
		Host.Run(0.5f);
		for (int i = 0; i < hits; i++) {
			// Touches the first hits objects named Cube. If fewer cubes exist at this point, the
			// indexing throws.
			Game.Touch(Host.objects.FindAll(go => go.name == "Cube")[i].transform);
		}
		// A failed round crashes into a newly made obstacle; a finished round touches the level's
		// FinishLine instead.
		if (!finish) {
			return Game.Die();
		}
		Game.Touch(Game.Find<FinishLine>());
		return Game.MenuIn();
	}

	static float Saved(string level) {
		// Reads the score back from disk. If the load fails, the value already in memory is
		// returned, because a failed load leaves the score unchanged.
		SaveAndLoad.LoadLevelScore(level);
		return LevelScore.instance.score;
	}

	[Fact]
	public void GameOver_RaceKeepsOnlyAFasterFinishedTime() {
		// A best of 0.1 seconds beats any real run, so it stays both on screen and on disk, and
		// the high-score label stays hidden.
		GameOverMenuScript menu = EndLevel("Race 2", 0.1f, true);
		Assert.Equal("0.1s", Game.Text(menu, "bestScoreText"));
		Assert.False(Scenes.Get<GameObject>(menu, "highScoreLabel").activeSelf);
		Assert.Equal(0.1f, Saved("Race 2"));

		menu = EndLevel("Race 2", 100f, true);
		Assert.True(Scenes.Get<GameObject>(menu, "highScoreLabel").activeSelf);
		Assert.Equal(ScoreKeeper.instance.raceTime, Saved("Race 2"));

		// With no best saved in the fresh folder, a failed race must write nothing, so loading
		// returns false.
		menu = EndLevel("Race 2", null, false);
		Assert.Equal("Failed", Game.Text(menu, "scoreText"));
		Assert.False(SaveAndLoad.LoadLevelScore("Race 2"));
	}

	[Fact]
	public void GameOver_DodgeShowsFlawlessAndKeepsOnlyFewerHits() {
		// For Dodge levels fewer hits is better. A best of 0 with a clean finish shows FLAWLESS in
		// both texts.
		GameOverMenuScript menu = EndLevel("Dodge 2", 0f, true);
		Assert.Equal("FLAWLESS", Game.Text(menu, "scoreText"));
		Assert.Equal("FLAWLESS", Game.Text(menu, "bestScoreText"));
		Assert.False(Scenes.Get<GameObject>(menu, "highScoreLabel").activeSelf);

		// One hit beats a best of 3, so 1 is saved, while the best text still shows the 3 it was
		// compared against.
		menu = EndLevel("Dodge 2", 3f, true, 1);
		Assert.Equal("1", Game.Text(menu, "scoreText"));
		Assert.Equal("3", Game.Text(menu, "bestScoreText"));
		Assert.Equal(1f, Saved("Dodge 2"));

		menu = EndLevel("Dodge 2", 3f, false);
		Assert.Equal("Failed", Game.Text(menu, "scoreText"));
		Assert.Equal(3f, Saved("Dodge 2"));
	}

	[Fact]
	public void GameOver_ShareMessageFollowsTheLevelTypeAndResult() {
		Game.Start();
		GameOverMenuScript menu = Game.Find<GameOverMenuScript>(true);
		CurrentLevelInfo level = CurrentLevelInfo.instance;
		ScoreKeeper.instance.score = 7;
		// With the default level name the message has no level part; once a name is set, it is
		// appended.
		Assert.Equal("I just scored 7", menu.MakeShareMessage());
		level.levelName = "Points 1";
		Assert.Equal("I just scored 7 on the level Points 1", menu.MakeShareMessage());

		level.levelName = "Race 1";
		level.type = CurrentLevelInfo.LevelTypes.Race;
		Assert.Equal("I'm attempting the race Race 1", menu.MakeShareMessage());
		ScoreKeeper.instance.levelFinished = true;
		ScoreKeeper.instance.raceTime = 12.5f;
		Assert.Equal("I just got a time of 12.5s on the level Race 1", menu.MakeShareMessage());

		// levelFinished is still true from the race case, so Dodge takes the finished branch: 7
		// hits, then 0 for the every-obstacle text, and only after that the attempting text.
		level.levelName = "Dodge 1";
		level.type = CurrentLevelInfo.LevelTypes.Dodge;
		Assert.Equal("I only hit 7 obstacles in Dodge 1", menu.MakeShareMessage());
		ScoreKeeper.instance.score = 0;
		Assert.Equal("I dodged every obstacle in Dodge 1", menu.MakeShareMessage());
		ScoreKeeper.instance.levelFinished = false;
		Assert.Equal("I'm attempting the obstacle course Dodge 1", menu.MakeShareMessage());
	}

	[Fact]
	public void DifficultyScaler_NarrowsEachGapToItsFloorWithoutCrossing() {
		Game.Start();
		SpawnSystem spawner = SpawnSystem.instance;
		DifficultyScaler scaler = Game.Find<DifficultyScaler>();
		// 1000 calibrations are taken as enough to reach every floor. Each gap's first entry must
		// lie at most 0.0075 below its floor, and the second entry within 0.0075 of the first.
		for (int i = 0; i < 1000; i++) {
			Game.Call(scaler, "Calibrate");
		}
		float[][] gaps = { spawner.wallSpawnGap, spawner.floatingSpawnGap, spawner.stuckSpawnGap, spawner.movingSpawnGap, spawner.collectionSpawnGap };
		float[] floors = { 0.3f, 0.6f, 0.6f, 0.6f, 0.4f };
		for (int i = 0; i < gaps.Length; i++) {
			Assert.InRange(gaps[i][0], floors[i] - 0.0075f, floors[i]);
			Assert.InRange(gaps[i][1], gaps[i][0] - 0.0075f, gaps[i][0] + 0.0075f);
		}
		Assert.Equal(8f, ZigZag.instance.speed, 1);
	}

	[Fact]
	public void SpawnSystem_WaitsTheGapOfThePreviousKind() {
		Game.Start();
		SpawnSystem spawner = SpawnSystem.instance;
		// Both entries of each gap hold the same value, so the expected delay stays fixed.
		spawner.wallSpawnGap = new[] { 1f, 1f };
		spawner.movingSpawnGap = new[] { 5f, 5f };
		spawner.Spawn();
		System.Reflection.FieldInfo previous = typeof(SpawnSystem).GetField("prevObstType", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		previous.SetValue(spawner, Enum.Parse(previous.FieldType, "moving"));
		spawner.Spawn();

		// Delays are measured as the pending invoke's time minus the host clock, rounded to 3
		// places. The first is 1 second from the wall gap, and the second is 5 seconds after the
		// previous kind is set to moving.
		Assert.Equal(new[] { 1.0, 5.0 }, Host.invokes.FindAll(invoke => invoke.method == "SpawnRandomObstacle").ConvertAll(invoke => Math.Round(invoke.time - Host.clock, 3)));
	}

	[Fact]
	public void ForceCameraAspect_LetterboxesNarrowAndPillarboxesWideScreens() {
		Game.Start();
		Camera camera = Game.Find<Camera>();
		// 1080 by 2160 has an aspect of 0.5. Against 0.5625, the height is 0.5 / 0.5625 = 0.889
		// and y is (1 - 0.889) / 2 = 0.0556.
		Screen.width = 1080;
		Screen.height = 2160;
		Game.Call(camera.GetComponent<ForceCameraAspect>(), "Start");
		Assert.Equal(0.889f, camera.rect.height, 3);
		Assert.Equal(0.0556f, camera.rect.y, 3);

		// 1440 by 1920 has an aspect of 0.75, so the width is 0.5625 / 0.75 = 0.75, centred at x =
		// 0.125, with full height.
		Screen.width = 1440;
		Screen.height = 1920;
		Game.Call(camera.GetComponent<ForceCameraAspect>(), "Start");
		Assert.Equal(0.75f, camera.rect.width, 3);
		Assert.Equal(0.125f, camera.rect.x, 3);
		Assert.Equal(1f, camera.rect.height);
	}

	[Fact]
	public void RateThisAppPopup_AsksWhenDueAndTheButtonsPostponeOrStop() {
		Game.Start();
		Assert.Null(Game.Find<RateThisAppPopup>());

		// The start count is saved before Launch, because the game reads its settings file at
		// launch.
		Game.Fresh();
		GSettings.instance.startCount = 3;
		SaveAndLoad.SaveSettings();
		Game.Launch();
		Game.Find<RateThisAppPopup>().Buttons(2);
		Assert.Equal(8, GSettings.instance.nextRateAsk);
		Assert.False(GSettings.instance.stopRateAsk);
		Assert.Contains("\"nextRateAsk\":8", File.ReadAllText(Path.Combine(Game.Data, "gs.s")));
		Game.Find<RateThisAppPopup>().Buttons(3);
		Assert.True(GSettings.instance.stopRateAsk);
	}

	[Fact]
	public void InAppPurchasing_AnswersBeforeTheStoreAndSwitchesAdsOffInTheFirstScene() {
		Game.Fresh();
		// Only the Splash scene is loaded and the host is not run, so price and ad state are
		// checked before the store has been initialized.
		SceneManager.LoadScene("Splash");
		Assert.Equal("-", InAppPurchasing.instance.ProductPrice("remove_ads"));
		Assert.False(InAppPurchasing.instance.AreAdsDisabled());
		AdLoader.instance.LoadAds();
		InAppPurchasing.instance.InitializePurchasing();
		UnityPurchasing.MarkPaid("remove_ads");

		InAppPurchasing.instance.BuyItem("remove_ads");
		Assert.False(GSettings.instance.showAds);
		Assert.True(Scenes.Get<InterstitialAd>(AdLoader.instance, "interstitialAd").destroyed);
		Assert.True(InAppPurchasing.instance.AreAdsDisabled());
	}

	[Fact]
	public void LevelMenuScript_PagesToAShortLastPageAndBack() {
		Game.Start();
		LevelMenuScript levels = Game.Find<LevelMenuScript>(true);
		// The list is cut to its first 7 entries so that the last page is short; each page move is
		// given 1 second to animate.
		RectTransform[] list = Scenes.Get<RectTransform[]>(levels, "levelList")[..7];
		Scenes.Set(levels, "levelList", list);
		Game.Die().ChallengesButton();
		Host.Run(1f);
		levels.NextPage();
		Host.Run(1f);
		Assert.Equal(-540f, list[4].anchoredPosition.x);
		Assert.Equal(0f, list[6].anchoredPosition.x);
		Assert.False(Scenes.Get<Button>(levels, "nextButton").interactable);
		Assert.True(Scenes.Get<Button>(levels, "prevButton").interactable);

		levels.PrevPage();
		Host.Run(1f);
		Assert.Equal(0f, list[4].anchoredPosition.x);
		Assert.Equal(540f, list[5].anchoredPosition.x);
		Assert.Equal(540f, list[6].anchoredPosition.x);
		Assert.False(Scenes.Get<Button>(levels, "prevButton").interactable);
		Assert.True(Scenes.Get<Button>(levels, "nextButton").interactable);
	}

	[Fact]
	public void Tweens_AdditivePlaysStepOnceFromWhereThePieceIs() {
		Game.Start();
		GameObject parent = new GameObject("Parent");
		// The parent sits at z 10 so that local and world coordinates differ. The expected values
		// are all local.
		parent.transform.position = new Vector3(0f, 0f, 10f);
		GameObject piece = new GameObject("Piece");
		piece.transform.SetParent(parent.transform);
		piece.transform.localPosition = new Vector3(0f, 0f, 1f);
		DotweenMover mover = Scenes.Set(piece.AddComponent<DotweenMover>(), "localMove", true, "additiveCoords", true, "targetLocation", new Vector3(1f, 0f, 0f), "duration", 0.5f);
		DotweenScaler scaler = Scenes.Set(piece.AddComponent<DotweenScaler>(), "additiveSize", true, "targetSize", new Vector3(1f, 1f, 1f), "duration", 0.5f);
		Host.Run(0.6f);
		// An additive move of (1,0,0) from (0,0,1) ends at (1,0,1), and an additive size of 1
		// turns scale 1 into 2.
		Assert.True(Vector3.Distance(new Vector3(1f, 0f, 1f), piece.transform.localPosition) < 0.001f);
		Assert.Equal(2f, piece.transform.localScale.x, 3);

		// Played again, as a switch does after autoplay.
		mover.Play();
		scaler.Play();
		Host.Run(0.6f);
		// The replay adds the same step again from where the piece now is, giving (2,0,1) and
		// scale 3.
		Assert.True(Vector3.Distance(new Vector3(2f, 0f, 1f), piece.transform.localPosition) < 0.001f);
		Assert.Equal(3f, piece.transform.localScale.x, 3);
	}
}
