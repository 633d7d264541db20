/*
 * Builds each scene of the game in code so that a driver can load it by name. Register gives Host
 * one builder per scene. The nine levels share Level, and each level's type comes from the first
 * word of its name. Builders create objects with Make or UI, add scripts with Add, and then fill
 * the scripts' fields by reflection through Set, which takes name/value pairs; Get reads fields
 * the same way for the driver. GameCore stores its MoveCamera in a static field that CameraStart
 * hands to every StartAssembly, so GameCore has to be built before Survival or a level, or their
 * camera triggers get null.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The game's scenes, built in code as the engine would load them from its scene files: each
/// builder creates the objects, puts the scripts on them and sets their serialized fields as the
/// inspector would. Art is a blank placeholder.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Order matters twice: GameCore's level menu lists these after Survival by index, and TypeOf
	/// needs each name's first word to be a LevelTypes member, here Points, Race or Dodge.
	/// </summary>
	public static readonly string[] Levels = { "Points 1", "Points 2", "Points 3", "Race 1", "Race 2", "Race 3", "Dodge 1", "Dodge 2", "Dodge 3" };

	// The camera of the loaded GameCore, which the level scenes' camera triggers point at.
	static MoveCamera moveCamera;

	/// <summary>Registers the scenes in build order: Splash, GameCore, Survival, then the levels.</summary>
	public static void Register() {
		Host.RegisterScene("Splash", Splash);
		Host.RegisterScene("GameCore", GameCore);
		Host.RegisterScene("Survival", Survival);
		foreach (string level in Levels) {
			// The type is parsed here, at registration, so a badly named level throws inside
			// Register rather than when its scene loads; each closure keeps its own parsed value.
			CurrentLevelInfo.LevelTypes type = TypeOf(level);
			Host.RegisterScene(level, () => Level(type));
		}
	}

	// A level's type is the first word of its name.
	static CurrentLevelInfo.LevelTypes TypeOf(string level) {
		// Enum.Parse matches case-sensitively and throws ArgumentException when no member has that
		// name. For example, "Race 2" splits to "Race" and gives LevelTypes.Race.
		return (CurrentLevelInfo.LevelTypes)Enum.Parse(typeof(CurrentLevelInfo.LevelTypes), level.Split(' ')[0]);
	}

	/// <summary>Sets serialized fields, private or not, by name: "field", value, "field", value...</summary>
	public static T Set<T>(T target, params object[] fields) {
		// Walks the array two at a time, so an odd count throws IndexOutOfRange on the last name.
		// A field name the type lacks makes GetField return null, and SetValue then throws.
		// Private fields declared only on a base class are not found with these flags.
		for (int i = 0; i < fields.Length; i += 2) {
			target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
		}
		// Returning the target lets Add and the builders chain, for example Set(Hit(...),
		// "teleportLocation", t).
		return target;
	}

	/// <summary>Reads a serialized field, private or not.</summary>
	public static T Get<T>(object target, string field) {
		// The cast unboxes, so T must match the field's type exactly; reading a float field as
		// double throws InvalidCastException.
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}

	static T Add<T>(GameObject go, params object[] fields) where T : Component {
		// Fields are filled only after AddComponent returns, so in Unity an Awake that runs inside
		// AddComponent on an active object still sees them unset.
		return Set(go.AddComponent<T>(), fields);
	}

	static GameObject Make(string name, Transform parent = null, bool active = true, float x = 0f, float z = 0f, bool ui = false) {
		// Passing typeof(RectTransform) to the constructor gives UI objects a RectTransform in
		// place of the plain Transform, which UI later casts to.
		GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		// The world position is set before parenting, and SetParent keeps world position by
		// default, so x and z stay world coordinates even under a moved parent.
		go.transform.position = new Vector3(x, 0f, z);
		if (parent != null) {
			go.transform.SetParent(parent);
		}
		// Activation is last, so an object made inactive has its scripts added while inactive and
		// they only start running when something activates it.
		go.SetActive(active);
		return go;
	}

	static GameObject UI(string name, Transform parent, bool active = true, float x = 0f, float y = 0f) {
		// Make's own position is left at the origin; for UI elements the x and y given here are
		// anchored coordinates.
		GameObject go = Make(name, parent, active, 0f, 0f, true);
		((RectTransform)go.transform).anchoredPosition = new Vector2(x, y);
		return go;
	}

	static Text Label(string name, Transform parent) {
		return UI(name, parent).AddComponent<Text>();
	}

	static AnimationCurve Linear() {
		// Two keys, (0, 0) and (1, 1), made with Keyframe's two-argument constructor, whose
		// tangents are zero; in Unity that curve is flat at both ends, for example about 0.156 at
		// t = 0.25, not a straight ramp.
		return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	}

	// A trigger with a renderer, a collider, particles and a sound, as the pickups have.
	static GameObject Trigger(string name, Transform parent, float x, float z) {
		// Adding these four parts before any script keeps them available to Parts, which reads
		// three of them back with GetComponent.
		GameObject go = Make(name, parent, true, x, z);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<SphereCollider>();
		go.AddComponent<ParticleSystem>();
		go.AddComponent<AudioSource>();
		return go;
	}

	static HitObject Hit(string name, Transform parent, HitObject.Action action, float x = 0f, float z = 0f) {
		// Only the action is set; other HitObject fields are filled by callers afterwards, as the
		// Bonus and Teleport pickups in Level are.
		return Add<HitObject>(Trigger(name, parent, x, z), "action", action);
	}

	// DotweenSwitch and GateOpener take the trigger's own parts.
	static object[] Parts(GameObject go, params object[] more) {
		// The three own-part pairs come first and the caller's pairs follow. Parts(go, "type", t)
		// gives eight entries ending in "type", t. A GameObject not built by Trigger would hand
		// null parts.
		object[] parts = { "soundFX", go.GetComponent<AudioSource>(), "thisMR", go.GetComponent<MeshRenderer>(), "thisC", go.GetComponent<SphereCollider>() };
		object[] all = new object[parts.Length + more.Length];
		parts.CopyTo(all, 0);
		more.CopyTo(all, parts.Length);
		return all;
	}

	public static void Splash() {
		// Carries the same leaderboard ID string that GameCore's level menu gives its Survival
		// entry.
		Add<CurrentLevelInfo>(Make("CurrentLevelInfo"), "leaderboardID", "YOUR_ENDLESS_LEADERBOARD_ID");
		Add<AdLoader>(Make("AdLoader"));
		Add<InAppPurchasing>(Make("InAppPurchasing"));
		Add<SplashScreen>(Make("SplashScreen"));
	}

	/// <summary>
	/// Objects are built before anything that references them. GameOverMenuScript and
	/// LevelMenuScript point at each other, so the first is added bare and filled by Set only after
	/// the second exists. HitHandler comes last because it needs the finished game-over menu and
	/// score UI.
	/// </summary>
	public static void GameCore() {
		// Prefabs sit under an inactive holder.
		Transform prefabs = Make("Prefabs", null, false).transform;
		GameObject LinePiece(Transform parent) {
			// Shared by the disabled Line prefab and the live first piece, so both get the same
			// tag, scale and parts.
			GameObject piece = Make("Line", parent);
			piece.tag = "LinePieces";
			piece.transform.localScale = new Vector3(0.4f, 0.6f, 1f);
			piece.AddComponent<MeshRenderer>();
			piece.AddComponent<BoxCollider>();
			return piece;
		}
		GameObject line = LinePiece(prefabs);
		// The prefab copy of the line is handed to ZigZag as "line", and its StretchLine starts
		// disabled.
		line.AddComponent<StretchLine>().enabled = false;
		// Each obstacle array holds one prefab, all parked under the inactive Prefabs holder so
		// they never run themselves.
		GameObject[] leftWalls = { Hit("Left Wall", prefabs, HitObject.Action.Die, -1.5f).gameObject };
		GameObject[] rightWalls = { Hit("Right Wall", prefabs, HitObject.Action.Die, 1.5f).gameObject };
		GameObject[] floating = { Hit("Floating", prefabs, HitObject.Action.Die).gameObject };
		GameObject moving = Hit("Moving", prefabs, HitObject.Action.Die, -1.2f).gameObject;
		// Loops of -1 never finish, and in the tween engine every loop restarts from the start
		// position, so this sweeps from x -1.2 to 1.2 once a second.
		Add<DotweenMover>(moving, "localMove", true, "targetLocation", new Vector3(1.2f, 0f, 0f), "duration", 1f, "loops", -1);
		GameObject Collection(string name) {
			GameObject collection = Make(name, prefabs);
			for (int i = 0; i < 3; i++) {
				// The three points sit at local z 0, 1 and 2 in a row along the track.
				Hit("Point", collection.transform, HitObject.Action.BonusPoints, 0f, i);
			}
			return collection;
		}
		GameObject Stuck(string name) {
			// RandomizeXPosition keeps its default xRange here, unlike the Drifter in Level, which
			// sets 1.5.
			GameObject stuck = Hit(name, prefabs, HitObject.Action.Die, 0.8f).gameObject;
			stuck.AddComponent<RandomizeXPosition>();
			return stuck;
		}

		// The line: its first piece, and the tip (the player) at the piece's front.
		GameObject firstPiece = LinePiece(null);
		// The piece is centred on the origin with z scale 1, so its front face, and the tip, lie
		// at z 0.5.
		GameObject tip = Make("Tip", null, true, 0f, 0.5f);
		tip.tag = "Player";
		tip.transform.localScale = new Vector3(0.4f, 0.6f, 0.4f);
		// Parenting makes the tip move with the first piece; StretchLine on that piece then
		// targets the tip's transform.
		tip.transform.SetParent(firstPiece.transform);
		tip.AddComponent<SphereCollider>();
		StretchLine stretchLine = Add<StretchLine>(firstPiece, "target", tip.transform);
		// Left disabled, like the camera follower and the colour changer, so nothing moves before
		// play.
		stretchLine.enabled = false;

		GameObject cameraObject = Make("Main Camera");
		// Set after Make so the camera sits at (0, 5, -6) rather than the origin.
		cameraObject.transform.position = new Vector3(0f, 5f, -6f);
		Camera camera = Add<Camera>(cameraObject, "backgroundColor", new Color(0.384f, 0.494f, 0.584f, 0f));
		// Kept in the static field so the camera triggers built later by CameraStart all point at
		// this one follower.
		moveCamera = Add<MoveCamera>(cameraObject, "target", tip.transform, "zLock", 6f);
		moveCamera.enabled = false;
		Add<BackgroundColour>(cameraObject, "gameCamera", camera, "colourCurve", Linear()).enabled = false;
		cameraObject.AddComponent<ForceCameraAspect>();
		cameraObject.AddComponent<TakeScreenshot>();

		// Make places the spawner at world (0, 0, 14) before parenting, and the world position is
		// kept; under the camera at (0, 5, -6) its local position becomes (0, -5, 20), so it
		// travels ahead of the camera.
		GameObject spawner = Make("SpawnSystem", cameraObject.transform, true, 0f, 14f);
		spawner.tag = "SpawnSystem";
		// The BoxCollider is added while the argument list is evaluated, before SpawnSystem
		// itself, and is passed in as its spawnerCollider.
		SpawnSystem spawnSystem = Add<SpawnSystem>(spawner, "spawnerCollider", spawner.AddComponent<BoxCollider>(), "leftWallObstacles", leftWalls,
			"rightWallObstacles", rightWalls, "floatingObstacles", floating, "movingObstacles", new[] { moving });
		// These two lists are added to on the live component rather than replaced through Set.
		spawnSystem.stuckObstacles.Add(Stuck("Stuck"));
		spawnSystem.obstacleCollection.Add(Collection("Collection"));

		GameObject managers = Make("Managers");
		// Three more obstacle prefabs, Stuck 2, Collection 2 and Stuck 3, are built here under the
		// Prefabs holder for DifficultyScaler.
		DifficultyScaler difficultyScaler = Add<DifficultyScaler>(managers, "spawnSystem", spawnSystem, "dTwoStuck", new[] { Stuck("Stuck 2") },
			"dTwoCollection", new[] { Collection("Collection 2") }, "dThreeStuck", new[] { Stuck("Stuck 3") });
		// RaceTimer is added inline as the ScoreKeeper's raceTimer; both start disabled.
		ScoreKeeper scoreKeeper = Add<ScoreKeeper>(managers, "raceTimer", managers.AddComponent<RaceTimer>());
		scoreKeeper.enabled = false;
		managers.GetComponent<RaceTimer>().enabled = false;
		managers.AddComponent<LifeStats>();
		AchievementManager achievementManager = managers.AddComponent<AchievementManager>();
		managers.AddComponent<LoadLevelAssets>();

		// The screen.
		Transform canvas = UI("Canvas", null).transform;
		GameObject scoreUI = UI("ScoreUI", canvas);
		CanvasGroup scoreImage = scoreUI.AddComponent<CanvasGroup>();
		// Zero alpha hides the score display until something fades this group in; PressPlay
		// receives it as scoreImageCG.
		scoreImage.alpha = 0f;
		GameObject pointsUI = UI("PointsUI", scoreUI.transform, false);
		GameObject raceUI = UI("RaceUI", scoreUI.transform, false);
		GameObject dodgeUI = UI("DodgeUI", scoreUI.transform, false);
		// Each mode's panel starts inactive and carries its own label: Score, Time or Hits.
		Add<AdjustUIMode>(scoreUI, "pointsUI", pointsUI, "pointsText", Label("Score", pointsUI.transform), "raceUI", raceUI,
			"raceText", Label("Time", raceUI.transform), "dodgeUI", dodgeUI, "dodgeText", Label("Hits", dodgeUI.transform));

		GameObject speedIndicator = UI("SpeedIndicator", canvas);
		SpeedIndicator indicator = Add<SpeedIndicator>(speedIndicator, "start", UI("Start", speedIndicator.transform).AddComponent<Image>(),
			"middle", UI("Middle", speedIndicator.transform).AddComponent<Image>(), "finish", UI("Finish", speedIndicator.transform).AddComponent<Image>(),
			"indicatorBar", UI("Bar", speedIndicator.transform).transform, "ease", Linear());

		// The tip carries ZigZag's two AudioSources here and HitHandler's two at the end, four
		// separate sources in all.
		Add<ZigZag>(Make("ZigZag"), "endLocation", tip.transform, "stretchLine", stretchLine, "line", line, "moveCamera", moveCamera,
			"easing", Linear(), "speed", 5f, "soundFX", tip.AddComponent<AudioSource>(), "teleportIn", new AudioClip(), "teleportOut", new AudioClip(),
			"difficultyScaler", difficultyScaler, "tapSound", tip.AddComponent<AudioSource>(), "speedIndicator", indicator);

		// The start screen.
		GameObject helpButton = UI("HelpButton", canvas);
		GameObject menuButton = UI("MenuButton", canvas);
		GameObject controls = UI("Controls", canvas, false);
		GameObject playButton = UI("PlayButton", canvas, true, 0f, 120f);
		Add<PressPlay>(playButton, "helpButton", helpButton, "menuButton", menuButton, "controls", controls, "scoreKeeper", scoreKeeper,
			"playSFX", playButton.AddComponent<AudioSource>(), "achievementManager", achievementManager, "scoreImageCG", scoreImage);
		// The loop curve rises from 0 to 1 and falls back over one unit of time.
		Add<PlayButtonGlower>(playButton, "playButtonImage", playButton.AddComponent<Image>(), "playButtonRT", playButton.transform, "loopCurve",
			new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f)));

		GameObject survivalInstructions = UI("SurvivalInstructions", canvas, false);
		GameObject modeInstructions = UI("ModeInstructions", canvas, false);
		Add<InstructionsButton>(helpButton, "survivalInstructions", survivalInstructions, "modeInstructionsUI", modeInstructions,
			"type", Label("Type", modeInstructions.transform), "desc", Label("Description", modeInstructions.transform),
			"example", UI("Example", modeInstructions.transform, false).AddComponent<Image>(), "raceExamples", UI("RaceExamples", modeInstructions.transform, false),
			"negativeCube", new Sprite(), "pointsCube", new Sprite(), "exampleText", Label("ExampleText", modeInstructions.transform));
		GameObject overlay = UI("InstructionsOverlay", canvas, false);
		// The hide Button lives under the overlay, which starts inactive along with it.
		Add<ShowInstructions>(UI("Instructions", canvas), "instructionsOverlay", overlay, "hideInstructions", UI("Hide", overlay.transform).AddComponent<Button>());

		GameObject volume = UI("VolumeButton", canvas);
		Add<VolumeButton>(volume, "volumeOff", UI("VolumeOff", volume.transform, false), "volumeOn", UI("VolumeOn", volume.transform, false));
		Add<BackButtonQuit>(UI("BackButtonQuit", canvas), "quitUI", UI("QuitPrompt", canvas, false));

		// The popup starts inactive at anchored x 540, the same x as the level menu entries.
		GameObject ratePopup = UI("RatePopup", canvas, false, 540f);
		Add<RateThisAppPopup>(ratePopup, "popupRT", ratePopup.transform, "buttonsRT", UI("RateButtons", ratePopup.transform).transform,
			"backgroundUIOverlay", UI("RateOverlay", canvas, false).AddComponent<CanvasGroup>());
		Add<RateAppCheck>(UI("RateAppCheck", canvas), "rateAppPopup", ratePopup);

		// The game-over menu, inactive until the round ends.
		GameObject gameOver = UI("GameOverMenu", canvas, false);
		CanvasGroup gameOverOverlay = UI("Overlay", gameOver.transform, false).AddComponent<CanvasGroup>();
		// The overlay starts inactive and fully transparent.
		gameOverOverlay.alpha = 0f;
		// Score and best rows start at anchored x -540 and the button row at y -400; all three are
		// the menu's menuItems.
		GameObject score = UI("ScoreItem", gameOver.transform, true, -540f);
		GameObject best = UI("BestItem", gameOver.transform, true, -540f);
		GameObject highScore = UI("HighScore", gameOver.transform, false);
		Add<HighScoreTicker>(highScore, "textBoxesRT", UI("TextBoxes", highScore.transform).transform);
		GameObject buttons = UI("Buttons", gameOver.transform, true, 0f, -400f);
		Button[] gameOverButtons = { UI("NewGame", buttons.transform).AddComponent<Button>(), UI("Challenges", buttons.transform).AddComponent<Button>(),
			UI("Share", buttons.transform).AddComponent<Button>(), UI("Leaderboard", buttons.transform).AddComponent<Button>() };
		// Every game-over button starts non-interactable; Program steps frames until the first
		// one, New Game, turns interactable.
		foreach (Button button in gameOverButtons) {
			button.interactable = false;
		}
		// Index 2 is Share and index 3 is Leaderboard, by the order of the array above.
		Add<ShareImagePlatformDependant>(gameOverButtons[2].gameObject, "androidImage", UI("Android", gameOverButtons[2].transform, false),
			"appleImage", UI("Apple", gameOverButtons[2].transform, false));
		gameOverButtons[3].gameObject.AddComponent<ShowLeaderboardButton>();
		GameObject noAds = UI("NoAds", gameOver.transform, false, 0f, -600f);
		// No Ads starts inactive at y -600, while underButtonPositions lists (0, -300) for it.
		Add<RemoveAdsButton>(noAds, "button", noAds.AddComponent<Button>(), "buttonRT", noAds.transform);

		// The level menu: two pages of five, Survival first.
		GameObject levelMenu = UI("LevelMenu", canvas, false);
		// One slot more than Levels for Survival at index 0, so ten entries in all.
		RectTransform[] levelList = new RectTransform[Levels.Length + 1];
		for (int i = 0; i < levelList.Length; i++) {
			string name = i == 0 ? "Survival" : Levels[i - 1];
			// Rows repeat every five entries, so entries 0 to 4 and 5 to 9 share y 0 to -400.
			// Entry 7 is Levels[6], "Dodge 1", at y -200.
			GameObject entry = UI(name, levelMenu.transform, true, 540f, -100f * (i % 5));
			CurrentLevelInfo.LevelTypes type = i == 0 ? CurrentLevelInfo.LevelTypes.Points : TypeOf(name);
			// Survival is typed Points with a maximum of 0; every level gets 15. "Race 2" gets the
			// ID "LEADERBOARD_RACE_2".
			Add<ListedLevel>(entry, "type", type, "desc", "The level " + name, "maxAttainableScore", i == 0 ? 0 : 15, "hasLeaderboard", true,
				"leaderboardID", i == 0 ? "YOUR_ENDLESS_LEADERBOARD_ID" : "LEADERBOARD_" + name.Replace(' ', '_').ToUpper());
			levelList[i] = (RectTransform)entry.transform;
		}
		GameOverMenuScript gameOverMenu = gameOver.AddComponent<GameOverMenuScript>();
		LevelMenuScript levelMenuScript = Add<LevelMenuScript>(levelMenu, "levelList", levelList, "gameOverMenuScript", gameOverMenu,
			"backgroundOverlay", UI("MenuOverlay", canvas, false).AddComponent<CanvasGroup>(),
			"prevButton", UI("Prev", levelMenu.transform).AddComponent<Button>(), "nextButton", UI("Next", levelMenu.transform).AddComponent<Button>());
		// menuItems runs score, best, buttons, and underButtons pairs by index with
		// underButtonPositions.
		Set(gameOverMenu, "backgroundOverlay", gameOverOverlay, "menuItems", new[] { (RectTransform)score.transform, (RectTransform)best.transform, (RectTransform)buttons.transform },
			"buttons", gameOverButtons, "scoreText", Label("Score", score.transform), "bestScoreText", Label("Best", best.transform), "highScoreLabel", highScore,
			"underButtons", new[] { (RectTransform)noAds.transform }, "underButtonPositions", new[] { new Vector2(0f, -300f) }, "noAdsButton", noAds,
			"levelMenuScript", levelMenuScript, "levelLabel", Label("LevelLabel", gameOver.transform));

		GameObject popup = UI("LevelDescPopup", canvas, true, 0f, 90f);
		Add<LevelDescPopup>(popup, "popupRT", popup.transform, "thisCG", popup.AddComponent<CanvasGroup>(), "levelMenuScript", levelMenuScript,
			"levelNameText", Label("Name", popup.transform), "levelDescText", Label("Description", popup.transform),
			"levelType", Label("Type", popup.transform), "bestScoreText", Label("Best", popup.transform));

		GameObject fader = UI("Fader", canvas);
		Add<GameFadeOut>(fader, "fader", fader.AddComponent<Image>(), "easing", Linear());

		// HitHandler lives on the tip; Program reads its gameOverMenu field to tell when the round
		// has ended.
		Add<HitHandler>(tip, "soundFX", new[] { tip.AddComponent<AudioSource>(), tip.AddComponent<AudioSource>() }, "gameOverMenu", gameOver,
			"scoreUI", scoreUI, "finishLevelSFX", new AudioClip());
	}

	// A trigger that starts the camera when the line reaches it.
	static void CameraStart(float z) {
		// The BoxCollider is added after the StartAssembly, to the same object. moveCamera is
		// whatever GameCore last stored.
		Add<StartAssembly>(Make("StartAssembly", null, true, 0f, z), "moveCamera", moveCamera).gameObject.AddComponent<BoxCollider>();
	}

	public static void Survival() {
		CameraStart(1f);
		GameObject border = Make("BonusBorder");
		Add<BonusBorder>(border, "currentRenderer", border.AddComponent<MeshRenderer>(), "inactiveMat", new Material(), "activeMat", new Material(),
			"soundFX", border.AddComponent<AudioSource>());
		// Twenty markers, one every 10 units from z 10 to z 200.
		for (int i = 1; i <= 20; i++) {
			Make("SpawnMarker", null, true, 0f, 10f * i).AddComponent<SpawnNextObject>();
		}
		Make("Cleaner", null, true, 0f, -10f).AddComponent<Cleaner>();
		GameObject opener = Trigger("GateOpener", null, 0f, 6f);
		// With no parent, local equals world, so each gate slides from x ±0.5 to ±2 at z 8 in half
		// a second, and only when something plays it.
		DotweenMover[] gates = { Add<DotweenMover>(Make("Gate Left", null, true, -0.5f, 8f), "localMove", true, "targetLocation", new Vector3(-2f, 0f, 8f), "duration", 0.5f, "autoPlay", false),
			Add<DotweenMover>(Make("Gate Right", null, true, 0.5f, 8f), "localMove", true, "targetLocation", new Vector3(2f, 0f, 8f), "duration", 0.5f, "autoPlay", false) };
		Add<GateOpener>(opener, Parts(opener, "gates", gates, "openGateFX", opener.GetComponent<ParticleSystem>()));
		// Placed at z 8, level with the gates and 2 units past the opener at z 6.
		Make("FirstGate", null, true, 0f, 8f).AddComponent<FirstGatePassed>();
	}

	/// <summary>A level of the given type: pickups, tween switches and a finish line.</summary>
	public static void Level(CurrentLevelInfo.LevelTypes type) {
		CameraStart(1f);
		// The pickups follow the track at z 5, 10, 15 and 20; the teleport target at z 30 sits
		// past the switches' first target.
		Hit("Bonus", null, HitObject.Action.BonusPoints, 0f, 5f).bonusAmount = 5;
		Hit("SpeedUp", null, HitObject.Action.SpeedUp, 0f, 10f);
		Hit("SlowDown", null, HitObject.Action.SlowDown, 0f, 15f);
		Set(Hit("Teleport", null, HitObject.Action.Teleport, 0f, 20f), "teleportLocation", Make("TeleportTarget", null, true, 0f, 30f).transform);

		// Looping forever without autoPlay, the mover waits for MoveSwitch, which sits 2 units
		// before it; each switch precedes its target the same way.
		DotweenMover mover = Add<DotweenMover>(Make("Mover", null, true, -1f, 35f), "targetLocation", new Vector3(1f, 0f, 35f), "duration", 1f, "loops", -1, "autoPlay", false);
		DotweenRotater rotater = Add<DotweenRotater>(Make("Rotater", null, true, 0f, 40f), "additiveRotation", true, "rotationAmount", new Vector3(0f, 360f, 0f),
			"duration", 2f, "loops", -1, "presetEasing", Ease.InSine);
		DotweenScaler scaler = Add<DotweenScaler>(Make("Scaler", null, true, 1f, 45f), "targetSize", new Vector3(2f, 2f, 2f), "duration", 1f, "autoPlay", false);
		DotweenSwitch Switch(string name, float z, DotweenSwitch.TweenType tweenType, bool play) {
			GameObject go = Trigger(name, null, 0f, z);
			return Add<DotweenSwitch>(go, Parts(go, "type", tweenType, "stopOrPlay", play, "dotweenMover", mover, "dotweenRotater", rotater, "dotweenScaler", scaler,
				"pickupFX", go.GetComponent<ParticleSystem>()));
		}
		Switch("MoveSwitch", 33f, DotweenSwitch.TweenType.Move, true);
		// The only switch passed false for stopOrPlay.
		Switch("RotateSwitch", 38f, DotweenSwitch.TweenType.Rotate, false);
		Switch("ScaleSwitch", 43f, DotweenSwitch.TweenType.Scale, true);

		GameObject gate = Make("Gate", null, true, 0f, 55f);
		// additiveCoords makes (0, 3, 0) an offset, so the gate at z 55 rises by 3 when the lever
		// at z 50 calls Play on it.
		Add<DotweenMover>(gate, "additiveCoords", true, "targetLocation", new Vector3(0f, 3f, 0f), "duration", 0.5f, "autoPlay", false);
		GameObject lever = Make("Lever", null, true, 0f, 50f);
		lever.AddComponent<BoxCollider>();
		Add<SwitchHit>(lever, "triggerTarget", gate, "functionCalled", "Play");

		Hit("Obstacle", null, HitObject.Action.Die, 1f, 60f).gameObject.AddComponent<RandomizeOrientation>();
		Set(Hit("Drifter", null, HitObject.Action.Die, 0f, 65f).gameObject.AddComponent<RandomizeXPosition>(), "xRange", 1.5f);
		// Only Dodge levels get the extra cubes, at (-1, 70), (0, 72) and (1, 74).
		if (type == CurrentLevelInfo.LevelTypes.Dodge) {
			for (int i = 0; i < 3; i++) {
				Hit("Cube", null, HitObject.Action.BonusPoints, -1f + i, 70f + 2f * i);
			}
		}
		// StopAssembly at z 75 comes 5 units before the finish line at z 80.
		Make("StopAssembly", null, true, 0f, 75f).AddComponent<StopAssembly>();
		Make("FinishLine", null, true, 0f, 80f).AddComponent<FinishLine>();
	}
}
