/*
 * Drives the whole game through the test host, with one xunit fact per feature. Every test opens
 * with Game.Fresh, Game.Start or Game.StartLevel. It then acts through the game's public methods,
 * Contact, Host.Run and Host.Step. Last, it checks the singletons, the text on menus, the save
 * files under Game.Data, and the scores and progress kept by the Social stub. Private fields of
 * game objects are read through Scenes.Get by the field's name.
 */
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each of the game's features, started the way a player starts it.</summary>
public class FeatureTests {
	/// <summary>
	/// Returns the first object in Host.objects that has this exact name and is active in the
	/// hierarchy. An object that exists but is inactive counts as absent, and the Assert.Null
	/// checks further down rely on that.
	/// </summary>
	static GameObject Named(string name) {
		return Host.objects.Find(go => go.name == name && go.activeInHierarchy);
	}

	/// <summary>
	/// Touches the named active object through Game.Touch. When Named finds nothing, reading
	/// transform on null throws a NullReferenceException and the test fails at that point.
	/// </summary>
	static void Contact(string name) {
		Game.Touch(Named(name).transform);
	}

	[Fact]
	public void LaunchLoadsTheSavesSignsInAndAddsTheLevelScene() {
		Game.Fresh();
		// Saves a score of 12, settings with mute on and startCount 2, and 7 collected points to
		// their files.
		Scores.instance.score = 12;
		SaveAndLoad.SaveScore();
		GSettings.instance.mute = true;
		GSettings.instance.startCount = 2;
		SaveAndLoad.SaveSettings();
		Achievements.instance.totalPointsCollected = 7;
		SaveAndLoad.SaveAchievements();
		// Stores 100 for the gatekeeper id in the Social stub. The stub's LoadAchievements reports
		// any id kept at 100 or more as completed, and gatekeeperUnlocked below is expected to
		// follow that.
		Social.ReportProgress("ACHIEVEMENT_ID_GATEKEEPER", 100, success => { });
		// The new instances drop the values just saved, so the asserts after Launch can only pass
		// if those values are read back from the files.
		Scores.instance = new Scores();
		GSettings.instance = new GSettings();
		Achievements.instance = new Achievements();

		Game.Launch();

		Assert.Equal(12, Scores.instance.score);
		Assert.Equal(7, Achievements.instance.totalPointsCollected);
		// Mute was saved as true, so the listener volume is expected to be 0.
		Assert.Equal(0f, AudioListener.volume);
		// The stub's Authenticate copies PlayGamesPlatform.activated, so true here shows that Play
		// Games was activated before sign-in.
		Assert.True(Social.localUser.authenticated);
		Assert.True(Achievements.instance.gatekeeperUnlocked);
		Assert.True(Scenes.Get<InterstitialAd>(AdLoader.instance, "interstitialAd").IsLoaded());
		// startCount was saved as 2 and the file is expected to hold 3, one more for this launch.
		Assert.Contains("\"startCount\":3", File.ReadAllText(Path.Combine(Game.Data, "gs.s")));
		Assert.Equal("GameCore", SceneManager.GetActiveScene().name);
		Assert.NotNull(Game.Find<BonusBorder>());
	}

	[Fact]
	public void SurvivalRoundGrowsTurnsScoresSpawnsAndEndsOnAnObstacle() {
		Game.Start();
		Game.Find<PressPlay>().Play();
		Contact("StartAssembly");
		Contact("BonusBorder");
		Host.Run(0.5f);
		// Keeps the first segment's direction so the turn made by Switch can be checked. For unit
		// vectors, a distance above 1 means they point more than 60 degrees apart.
		Vector3 firstDirection = ZigZag.instance.previousLines[0].transform.forward;
		ZigZag.instance.Switch();
		Host.Run(0.5f);
		ZigZag.instance.Switch();
		Host.Run(0.5f);

		// Two switches after the first segment make three segments, and the first one has been
		// stretched past a z scale of 2.
		Assert.Equal(3, ZigZag.instance.previousLines.Count);
		Assert.True(ZigZag.instance.previousLines[0].transform.localScale.z > 2f);
		Assert.True(Vector3.Distance(firstDirection, ZigZag.instance.previousLines[1].transform.forward) > 1f);
		Assert.True(ScoreKeeper.instance.score >= 5);
		Transform camera = Game.Find<MoveCamera>().transform;
		// The camera's z is expected to stay at the player's z minus zLock, within 0.2 either way.
		Assert.InRange(camera.position.z - (HitHandler.instance.transform.position.z - Game.Find<MoveCamera>().zLock), -0.2f, 0.2f);
		Assert.True(ZigZag.instance.speed > 5f);

		// Sends the trigger straight to the Cleaner with the oldest segment's collider. That
		// segment is expected to leave previousLines, so 3 segments become 2.
		Game.Find<Cleaner>().SendMessage("OnTriggerEnter", ZigZag.instance.previousLines[0].GetComponent<Collider>());
		Assert.Equal(2, ZigZag.instance.previousLines.Count);

		HitObject obstacle = null;
		// Triggers the spawner up to ten times, with Host.Run(1.5f) after each, and stops once
		// some HitObject has the Die action.
		for (int i = 0; i < 10 && obstacle == null; i++) {
			Game.Find<SpawnNextObject>().SendMessage("OnTriggerEnter", SpawnSystem.instance.GetComponent<Collider>());
			Host.Run(1.5f);
			obstacle = System.Array.Find(Object.FindObjectsOfType<HitObject>(), hit => hit.action == HitObject.Action.Die);
		}
		// Touching that obstacle and then taking one more Step is expected to kill the player and
		// show the game-over menu.
		Game.Touch(obstacle);
		Host.Step();

		Assert.True(ZigZag.instance.dead);
		Assert.True(Game.Find<GameOverMenuScript>().gameObject.activeSelf);
	}

	[Fact]
	public void GameOverShowsSavesReportsAndGoesOn() {
		Game.Fresh();
		// A saved best of 3 is loaded at launch and shown as bestScoreText. The run that follows
		// is expected to beat it, so highScoreLabel shows and s.s is overwritten with the new
		// score.
		Scores.instance.score = 3;
		SaveAndLoad.SaveScore();
		Game.Launch();
		Game.Find<PressPlay>().Play();
		Contact("BonusBorder");
		Host.Run(2f);
		GameOverMenuScript menu = Game.Die();
		int score = ScoreKeeper.instance.score;

		Assert.Equal(score.ToString(), Game.Text(menu, "scoreText"));
		Assert.Equal("3", Game.Text(menu, "bestScoreText"));
		Assert.Equal("Survival", Game.Text(menu, "levelLabel"));
		Assert.True(Scenes.Get<GameObject>(menu, "highScoreLabel").activeSelf);
		Assert.Equal("{\"score\":" + score + "}", File.ReadAllText(Path.Combine(Game.Data, "s.s")));
		// The Social stub appends every report to its board's list, so this list is expected to
		// hold just the one score.
		Assert.Equal(new long[] { score }, Social.scores["YOUR_ENDLESS_LEADERBOARD_ID"]);
		Assert.Equal(0.4f, Scenes.Get<CanvasGroup>(menu, "backgroundOverlay").alpha, 3);

		// ChallengesButton hides the game-over menu and shows the level menu.
		menu.ChallengesButton();
		Assert.False(menu.gameObject.activeSelf);
		Assert.True(Game.Find<LevelMenuScript>().gameObject.activeSelf);

		// Mute is set only in memory. NewGame is expected to write the settings, so gs.s then
		// holds mute true.
		GSettings.instance.mute = true;
		menu.NewGame();
		Host.Run(0.3f);
		Assert.Contains("\"mute\":true", File.ReadAllText(Path.Combine(Game.Data, "gs.s")));
		Assert.Equal(0, ScoreKeeper.instance.score);
		Assert.False(ZigZag.instance.dead);
	}

	[Fact]
	public void LevelMenuPagesDescribesAndAcceptsALevel() {
		Game.Start();
		Game.Die().ChallengesButton();
		Host.Run(1f);
		LevelMenuScript levels = Game.Find<LevelMenuScript>();
		// In levelList, entries 0 to 4 sit on the first page at x 0, and entry 5 begins the next
		// page at x 540. Pages are therefore 540 apart.
		RectTransform[] list = Scenes.Get<RectTransform[]>(levels, "levelList");
		Assert.Equal(0f, list[4].anchoredPosition.x);
		Assert.Equal(540f, list[5].anchoredPosition.x);

		// NextPage moves every entry by -540: entry 0 goes to -540 and entry 9 to 0. The next
		// button is then disabled, and PrevPage reverses the move and disables the previous
		// button.
		levels.NextPage();
		Host.Run(1f);
		Assert.Equal(-540f, list[0].anchoredPosition.x);
		Assert.Equal(0f, list[9].anchoredPosition.x);
		Assert.False(Scenes.Get<Button>(levels, "nextButton").interactable);
		levels.PrevPage();
		Host.Run(1f);
		Assert.Equal(0f, list[0].anchoredPosition.x);
		Assert.Equal(540f, list[9].anchoredPosition.x);
		Assert.False(Scenes.Get<Button>(levels, "prevButton").interactable);

		// Entry 4 is Race 1. Its popup shows the level's name, description and type, and a dash
		// because no best score has been saved.
		list[4].GetComponent<ListedLevel>().Press();
		Host.Run(0.5f);
		LevelDescPopup popup = LevelDescPopup.instance;
		Assert.Equal("Race 1", Game.Text(popup, "levelNameText"));
		Assert.Equal("The level Race 1", Game.Text(popup, "levelDescText"));
		Assert.Equal("Type: Race", Game.Text(popup, "levelType"));
		Assert.Equal("-", Game.Text(popup, "bestScoreText"));
		// Each PressHelp switches the description between the type's help text and the level's own
		// text.
		popup.PressHelp();
		Assert.StartsWith("Race: ", Game.Text(popup, "levelDescText"));
		popup.PressHelp();
		Assert.Equal("The level Race 1", Game.Text(popup, "levelDescText"));
		popup.Close();
		Host.Run(0.5f);
		Assert.False(popup.gameObject.activeSelf);

		// BackButton is expected to put entry 0 back at x 540 and return to the game-over menu.
		levels.BackButton();
		Assert.Equal(540f, list[0].anchoredPosition.x);
		Assert.True(Game.Find<GameOverMenuScript>().gameObject.activeSelf);

		// Entry 1 is Points 1. Accept loads that level, and CurrentLevelInfo then carries its
		// name, a maximum of 15 and its leaderboard id.
		list[1].GetComponent<ListedLevel>().Press();
		popup.Accept();
		Host.Run(0.3f);
		Assert.Equal("Points 1", CurrentLevelInfo.instance.levelName);
		Assert.Equal(15, CurrentLevelInfo.instance.maxAttainableScore);
		Assert.Equal("LEADERBOARD_POINTS_1", CurrentLevelInfo.instance.leaderboardID);
		Assert.NotNull(Game.Find<FinishLine>());
	}

	[Fact]
	public void PointsLevelShowsTheFractionAndKeepsTheBest() {
		Game.StartLevel("Points 1");
		Game.Find<PressPlay>().Play();
		Contact("Bonus");
		Host.Run(0.5f);
		GameOverMenuScript menu = Game.Die();

		// Points levels show score over maximum, and the one Bonus gives 5 of 15. The best shown
		// is still 0 / 15, while the level score saved to disk becomes 5.
		Assert.Equal("5 / 15", Game.Text(menu, "scoreText"));
		Assert.Equal("0 / 15", Game.Text(menu, "bestScoreText"));
		Assert.True(SaveAndLoad.LoadLevelScore("Points 1"));
		Assert.Equal(5f, LevelScore.instance.score);
	}

	[Fact]
	public void RaceLevelTimesChangesSpeedAndKeepsTheTime() {
		Game.StartLevel("Race 1");
		Game.Find<PressPlay>().Play();
		Camera camera = Game.Find<Camera>();
		// After Host.Run(1.6f) the race timer is past 1.5, raceText reads 1, and the speed is
		// 4.85.
		Host.Run(1.6f);
		Assert.True(ScoreKeeper.instance.raceTime > 1.5f);
		Assert.Equal("1", Game.Text(Game.Find<AdjustUIMode>(), "raceText"));
		Assert.Equal(4.85f, ZigZag.instance.speed, 3);

		float green = camera.backgroundColor.g;
		// Expected speeds as a worked trace: SpeedUp raises 4.85 to 5.25 (+0.4), SlowDown lowers
		// 5.25 to 4.45 (-0.8), and further running brings the speed to 4.3.
		Contact("SpeedUp");
		Assert.Equal(5.25f, ZigZag.instance.speed, 3);
		// The background's green is only expected to rise after a Step, not at the moment of
		// contact.
		Host.Step();
		Assert.True(camera.backgroundColor.g > green);
		Contact("SlowDown");
		Assert.Equal(4.45f, ZigZag.instance.speed, 3);
		Assert.Equal(0.75f, camera.backgroundColor.r, 2);
		Host.Run(0.6f);
		// The bar width is 289 times (speed − 2.5) / 6.5. For 4.45 that is 289 × 1.95 / 6.5 =
		// 86.7, checked to one decimal.
		Assert.Equal(289f * (4.45f - 2.5f) / 6.5f, Scenes.Get<RectTransform>(Game.Find<SpeedIndicator>(), "indicatorBar").sizeDelta.x, 1);
		Host.Run(1f);
		Assert.Equal(4.3f, ZigZag.instance.speed, 3);

		Contact("FinishLine");
		GameOverMenuScript menu = Game.MenuIn();
		float time = ScoreKeeper.instance.raceTime;
		// The race time is expected to be rounded to two decimals already, so rounding it again
		// changes nothing at five places.
		Assert.Equal(System.Math.Round(time, 2), time, 5);
		Assert.Equal(time + "s", Game.Text(menu, "scoreText"));
		Assert.Equal("-", Game.Text(menu, "bestScoreText"));
		Assert.True(SaveAndLoad.LoadLevelScore("Race 1"));
		Assert.Equal(time, LevelScore.instance.score);
	}

	[Fact]
	public void DodgeLevelCountsHitsAndKeepsTheCount() {
		Game.StartLevel("Dodge 1");
		Game.Find<PressPlay>().Play();
		// Collects every object named Cube, active or not. Touching the first two gives a hit
		// count of 2, which is then saved as the level score.
		System.Collections.Generic.List<GameObject> cubes = Host.objects.FindAll(go => go.name == "Cube");
		Game.Touch(cubes[0].transform);
		Game.Touch(cubes[1].transform);
		Contact("FinishLine");
		GameOverMenuScript menu = Game.MenuIn();

		Assert.Equal("2", Game.Text(menu, "scoreText"));
		Assert.Equal("-", Game.Text(menu, "bestScoreText"));
		Assert.True(SaveAndLoad.LoadLevelScore("Dodge 1"));
		Assert.Equal(2f, LevelScore.instance.score);
	}

	[Fact]
	public void LevelPiecesActOnContact() {
		Game.Start();
		// A Switch before FirstGate is not counted in tapCount. After FirstGate has been touched,
		// each Switch adds one.
		ZigZag.instance.Switch();
		Assert.Equal(0, LifeStats.instance.tapCount);
		Contact("FirstGate");
		ZigZag.instance.Switch();
		Assert.Equal(1, LifeStats.instance.tapCount);
		// GateOpener is expected to slide Gate Left to x -2 within Host.Run(0.6f) and to count one
		// opened gate.
		Contact("GateOpener");
		Host.Run(0.6f);
		Assert.Equal(-2f, Named("Gate Left").transform.position.x, 3);
		Assert.Equal(1, LifeStats.instance.gatesOpened);

		// In Points 2 the Rotater turns and the Drifter stays within x ±1.5 before play begins.
		Game.StartLevel("Points 2");
		Transform rotater = Named("Rotater").transform;
		Quaternion turning = rotater.rotation;
		Host.Run(0.5f);
		Assert.NotEqual(turning, rotater.rotation);
		// The Obstacle's quaternion z component is expected to be exactly 0 or exactly 1.
		Assert.Contains(Named("Obstacle").transform.rotation.z, new[] { 0f, 1f });
		Assert.InRange(Named("Drifter").transform.position.x, -1.5f, 1.5f);
		Game.Find<PressPlay>().Play();

		// StartAssembly turns camera following on, and StopAssembly at the end turns it off again.
		Contact("StartAssembly");
		Assert.True(Game.Find<MoveCamera>().enabled);
		Contact("Bonus");
		Assert.Equal(5, ScoreKeeper.instance.score);
		Contact("Teleport");
		Assert.Equal(30f, HitHandler.instance.transform.position.z, 3);
		// Each switch acts on its own piece. The Rotater is expected to stop, which the two
		// rotations taken 0.5 apart confirm. The Mover leaves x -1, the Scaler reaches an x scale
		// of 2 and the Gate rises to y 3.
		Contact("MoveSwitch");
		Contact("RotateSwitch");
		Contact("ScaleSwitch");
		Contact("Lever");
		Host.Run(0.5f);
		turning = rotater.rotation;
		Host.Run(0.5f);
		Assert.Equal(turning, rotater.rotation);
		Assert.NotEqual(-1f, Named("Mover").transform.position.x);
		Assert.Equal(2f, Named("Scaler").transform.localScale.x, 3);
		Assert.Equal(3f, Named("Gate").transform.position.y, 3);
		Contact("StopAssembly");
		Assert.False(Game.Find<MoveCamera>().enabled);
	}

	[Fact]
	public void AchievementsAreReportedAndSaved() {
		Game.Start();
		Game.Find<PressPlay>().Play();
		// Host.Run is called with 30.5 and 0.1, which is expected to be enough play for the
		// score-what-score id to reach 100.
		Host.Run(30.5f, 0.1f);
		Assert.Equal(100, Social.progress["ACHIEVEMENT_ID_SCORE_WHAT_SCORE"]);
		Assert.True(Achievements.instance.scoreWhatScoreUnlocked);

		// Three bonuses of 10 and three opened gates, plus 1000 total points and 200 taps set
		// directly, are expected to meet the four thresholds checked at death.
		for (int i = 0; i < 3; i++) {
			HitHandler.instance.BonusPoints(10);
			LifeStats.instance.gatesOpened++;
		}
		Achievements.instance.totalPointsCollected = 1000;
		LifeStats.instance.tapCount = 200;
		Game.Die();

		foreach (string id in new[] { "ACHIEVEMENT_ID_SCOREMONGER", "ACHIEVEMENT_ID_APM", "ACHIEVEMENT_ID_COLLECTOR", "ACHIEVEMENT_ID_GATEKEEPER" }) {
			Assert.Equal(100, Social.progress[id]);
		}
		// a.s is expected to hold each of the four unlocked flags as true.
		string saved = File.ReadAllText(Path.Combine(Game.Data, "a.s"));
		Assert.Contains("\"apmUnlocked\":true", saved);
		Assert.Contains("\"CollectorUnlocked\":true", saved);
		Assert.Contains("\"gatekeeperUnlocked\":true", saved);
		Assert.Contains("\"scoremongerUnlocked\":true", saved);
	}

	[Fact]
	public void LeaderboardSignsInWhenNeededThenShowsTheBoard() {
		Game.Fresh();
		// With automatic login off, launch leaves the user signed out. ShowLeaderboard then signs
		// in, turns automatic login back on and prints the board, including the 42 reported before
		// launch.
		GSettings.instance.gPlayAutomaticLogin = false;
		SaveAndLoad.SaveSettings();
		Social.ReportScore(42, "YOUR_ENDLESS_LEADERBOARD_ID", success => { });
		Game.Launch();
		Assert.False(Social.localUser.authenticated);
		ShowLeaderboardButton button = Game.Find<ShowLeaderboardButton>(true);

		Assert.Contains("Leaderboard YOUR_ENDLESS_LEADERBOARD_ID: 42", Game.Output(button.ShowLeaderboard));
		Assert.True(Social.localUser.authenticated);
		Assert.True(GSettings.instance.gPlayAutomaticLogin);

		// Pressing the listed Race 2 entry picks the board that the listed-level button shows.
		// Nothing was reported to that board, so the output reads no scores.
		Game.Listed("Race 2").Press();
		Assert.Contains("Leaderboard LEADERBOARD_RACE_2: no scores", Game.Output(button.ShowListedLevelLeaderboard));
	}

	[Fact]
	public void AdsLoadShowOnMenusHideInPlayAndReload() {
		Game.Start();
		BannerView banner = Scenes.Get<BannerView>(AdLoader.instance, "bannerAd");
		InterstitialAd interstitial = Scenes.Get<InterstitialAd>(AdLoader.instance, "interstitialAd");
		Assert.True(banner.loaded);
		Assert.False(banner.shown);
		Assert.True(interstitial.loaded);

		GameOverMenuScript menu = Game.Die();
		Assert.True(banner.shown);
		Assert.True(interstitial.shown);

		// NewGame hides the banner and replaces the interstitial with a new one that is already
		// loaded. The old reference is kept to prove the two are different objects.
		menu.NewGame();
		Host.Run(0.3f);
		Assert.False(banner.shown);
		InterstitialAd reloaded = Scenes.Get<InterstitialAd>(AdLoader.instance, "interstitialAd");
		Assert.NotSame(interstitial, reloaded);
		Assert.True(reloaded.loaded);

		// DisableAds destroys both the current interstitial and the banner.
		AdLoader.instance.DisableAds();
		Assert.True(reloaded.destroyed);
		Assert.True(banner.destroyed);
	}

	[Fact]
	public void RemoveAdsAnswersUnpaidUntilAPurchaseIsProcessed() {
		Game.Start();
		Game.Die();
		RemoveAdsButton button = Game.Find<RemoveAdsButton>();

		// Before MarkPaid, a press changes nothing: ads stay on and the price is empty. After
		// MarkPaid the same press turns ads off, hides the button, destroys the banner, saves
		// showAds false and makes the price read OWNED.
		button.Press();
		Assert.True(GSettings.instance.showAds);
		Assert.False(InAppPurchasing.instance.AreAdsDisabled());
		Assert.Equal("", InAppPurchasing.instance.ProductPrice("remove_ads"));

		UnityPurchasing.MarkPaid("remove_ads");
		button.Press();
		Assert.False(GSettings.instance.showAds);
		Assert.False(button.gameObject.activeSelf);
		Assert.True(Scenes.Get<BannerView>(AdLoader.instance, "bannerAd").destroyed);
		Assert.Contains("\"showAds\":false", File.ReadAllText(Path.Combine(Game.Data, "gs.s")));
		Assert.True(InAppPurchasing.instance.AreAdsDisabled());
		Assert.Equal("OWNED", InAppPurchasing.instance.ProductPrice("remove_ads"));
	}

	[Fact]
	public void RatePopupOpensWhenDueAndTheAnswerIsSaved() {
		Game.Fresh();
		// A saved startCount of 3 is expected to bring up the rate popup during Launch(1f).
		GSettings.instance.startCount = 3;
		SaveAndLoad.SaveSettings();
		Game.Launch(1f);
		RateThisAppPopup popup = Game.Find<RateThisAppPopup>();
		Assert.NotNull(popup);

		// Buttons(1) is expected to print the store address. After Host.Run(0.6f) the popup is
		// closed and stopRateAsk true is saved.
		Assert.Contains("market://details?id=", Game.Output(() => popup.Buttons(1)));
		Host.Run(0.6f);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Contains("\"stopRateAsk\":true", File.ReadAllText(Path.Combine(Game.Data, "gs.s")));
	}

	[Fact]
	public void MuteFollowsTheSavedFlagAndToggles() {
		Game.Fresh();
		GSettings.instance.mute = true;
		SaveAndLoad.SaveSettings();
		Game.Launch();
		VolumeButton button = Game.Find<VolumeButton>();
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Scenes.Get<GameObject>(button, "volumeOff").activeSelf);
		Assert.False(Scenes.Get<GameObject>(button, "volumeOn").activeSelf);

		// Toggling flips the volume to 1 and the saved flag to false, and swaps which of the two
		// icons is active.
		button.ToggleMute();
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(GSettings.instance.mute);
		Assert.False(Scenes.Get<GameObject>(button, "volumeOff").activeSelf);
		Assert.True(Scenes.Get<GameObject>(button, "volumeOn").activeSelf);
	}

	[Fact]
	public void InstructionsShowOnceAndOpenTheModePanel() {
		Game.Start();
		// On a first Start the survival overlay shows and instructionsShown is set. In Dodge 1
		// there is no overlay, and the button fills in the Dodge type and its example instead.
		Assert.True(Named("InstructionsOverlay").activeSelf);
		Assert.True(GSettings.instance.instructionsShown);
		Game.Find<InstructionsButton>().Press();
		Assert.NotNull(Named("SurvivalInstructions"));

		Game.StartLevel("Dodge 1");
		InstructionsButton button = Game.Find<InstructionsButton>();
		Assert.Null(Named("InstructionsOverlay"));
		button.Press();
		Assert.Equal("Dodge", Game.Text(button, "type"));
		Assert.Equal("AVOID", Game.Text(button, "exampleText"));
		Assert.True(Named("Example").activeSelf);
		Assert.Null(Named("SurvivalInstructions"));
	}

	[Fact]
	public void ShareSendsTheMessageInAnIntent() {
		Game.Start();
		Game.Find<PressPlay>().Play();
		Contact("BonusBorder");
		Host.Run(1f);
		GameOverMenuScript menu = Game.Die();

		// The share intent is captured from the output, with the current score in its text.
		string sent = Game.Output(menu.ShareButton);
		Assert.Contains("setAction: ACTION_SEND", sent);
		Assert.Contains("setType: text/plain", sent);
		Assert.Contains("putExtra: EXTRA_TEXT = I just scored " + ScoreKeeper.instance.score + " in ", sent);
	}

	[Fact]
	public void BackButtonOpensTheQuitPromptAndQuitEnds() {
		Game.Start();
		Assert.Null(Named("QuitPrompt"));
		// The key press is only seen on the next Step, so the prompt is checked after one.
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.NotNull(Named("QuitPrompt"));

		Game.Find<BackButtonQuit>().Quit();
		Assert.True(Host.quit);
	}

	[Fact]
	public void SpaceTakesAScreenshot() {
		Game.Start();
		Host.PressKey(KeyCode.Space);
		Host.Step();

		// Reads the first png under Game.Data and checks its first eight bytes. Then it reads two
		// big-endian 32-bit values at bytes 16 and 20 and expects 2560 and 1440.
		byte[] png = File.ReadAllBytes(Directory.GetFiles(Game.Data, "*.png")[0]);
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png[..8]);
		Assert.Equal(2560, System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(new System.ReadOnlySpan<byte>(png, 16, 4)));
		Assert.Equal(1440, System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(new System.ReadOnlySpan<byte>(png, 20, 4)));
	}

	[Fact]
	public void CloudBundleRoundTripsAndMergesTheSettings() {
		Game.Fresh();
		GSettings.instance.mute = true;
		GSettings.instance.gPlayAutomaticLogin = false;
		// Serializes the current data, reads it back and then clears the settings. MergeData is
		// expected to return true, restore mute and save it to gs.s. It is also expected to leave
		// gPlayAutomaticLogin true, even though false went into the bundle.
		CloudDataBundle bundle = CloudDataBundle.DeserializeBundle(CloudDataBundle.SerializeBundle(CloudDataBundle.GetCurrentDataBundle()));
		GSettings.instance = new GSettings();

		Assert.True(CloudDataBundle.MergeData(bundle));
		Assert.True(GSettings.instance.mute);
		Assert.True(GSettings.instance.gPlayAutomaticLogin);
		Assert.Contains("\"mute\":true", File.ReadAllText(Path.Combine(Game.Data, "gs.s")));
	}

	[Fact]
	public void ScreenFurnitureIsSetUp() {
		Game.StartLevel("Race 2");
		Host.Run(0.2f);
		Assert.True(Named("RaceUI").activeSelf);
		Assert.Null(Named("PointsUI"));
		Assert.Same(Scenes.Get<Text>(Game.Find<AdjustUIMode>(), "raceText"), ScoreKeeper.instance.scoreText);
		// The bar is expected to be 289 × 2.5 / 6.5 ≈ 111.2 wide at the start of Race 2.
		Assert.Equal(289f * 2.5f / 6.5f, Scenes.Get<RectTransform>(Game.Find<SpeedIndicator>(), "indicatorBar").sizeDelta.x, 1);
		Assert.Equal(0f, Named("Fader").GetComponent<Image>().color.a);
		Assert.Equal(1f, Game.Find<Camera>().rect.height);
		Image play = Named("PlayButton").GetComponent<Image>();
		Host.Run(0.25f);
		// The play button is expected to be fading after Host.Run(0.25f).
		Assert.True(play.color.a < 1f);

		Game.Start();
		Camera camera = Game.Find<Camera>();
		Color start = camera.backgroundColor;
		Game.Find<PressPlay>().Play();
		Host.Run(2f);
		Assert.NotEqual(start, camera.backgroundColor);
		Contact("BonusBorder");
		Host.Run(1f);
		GameOverMenuScript menu = Game.Die();
		Assert.True(Named("Android").activeSelf);
		// Samples the y of TextBoxes over 240 steps, and expects it to hit both -50 and 50 exactly
		// within that window.
		System.Collections.Generic.List<float> heights = new System.Collections.Generic.List<float>();
		for (int i = 0; i < 240; i++) {
			Host.Step();
			heights.Add(Named("TextBoxes").GetComponent<RectTransform>().anchoredPosition.y);
		}
		Assert.Contains(-50f, heights);
		Assert.Contains(50f, heights);
	}

	[Fact]
	public void SavesAreJsonFilesAndABadFileKeepsTheValues() {
		Game.Fresh();
		// nextRateAsk 9 goes through gs.s and comes back. A file that is not JSON is then loaded,
		// and the value in memory stays 9.
		GSettings.instance.nextRateAsk = 9;
		SaveAndLoad.SaveSettings();
		Assert.Contains("\"nextRateAsk\":9", File.ReadAllText(Path.Combine(Game.Data, "gs.s")));
		GSettings.instance = new GSettings();
		SaveAndLoad.LoadSettings();
		Assert.Equal(9, GSettings.instance.nextRateAsk);

		File.WriteAllText(Path.Combine(Game.Data, "gs.s"), "{ not json");
		SaveAndLoad.LoadSettings();
		Assert.Equal(9, GSettings.instance.nextRateAsk);
	}
}
