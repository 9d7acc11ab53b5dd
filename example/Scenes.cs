// The three scenes, built from the real classes as a Unity scene file would lay them out: every field
// the scripts use is set, and the links between scripts are wired by hand.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes {

	static readonly string[] countries = { "Norge", "Finland", "Japan", "Tyskland", "Osterrike", "Slovenia",
		"Polen", "Sveits", "Russland", "Tsjekkia", "Italia", "Ukraina", "Kasakhstan", "Sverige", "Frankrike",
		"USA", "Canada", "Estland", "Storbritannia" };

	static readonly MethodInfo addComponent = typeof(GameObject).GetMethods()
		.First(m => m.Name == "AddComponent" && m.IsGenericMethodDefinition);

	// ---- helpers

	/// <summary>
	/// A new object under parent (at the parent's place), or a root object when parent is null.
	/// </summary>
	static GameObject Obj (GameObject parent, string name) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.position = parent.transform.position;
		}
		return go;
	}

	static GameObject Obj (GameObject parent, string name, float x, float y, float z) {
		GameObject go = Obj(parent, name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Adds a t to go, and a renderer if it has none: sprites, texts, buttons and flags have one in a
	/// scene (on the other objects it is unused).
	/// </summary>
	static Component Add (GameObject go, Type t) {
		Component c = (Component)addComponent.MakeGenericMethod(t).Invoke(go, null);
		if (!typeof(Renderer).IsAssignableFrom(t) && go.GetComponent<Renderer>() == null) {
			go.AddComponent<Renderer>();
		}
		return c;
	}

	static T Child<T> (GameObject parent, string name) where T : Component {
		return (T)Add(Obj(parent, name), typeof(T));
	}

	static SpriteText Text (GameObject parent, string name, string text) {
		SpriteText t = Child<SpriteText>(parent, name);
		t.Text = text;
		return t;
	}

	/// <summary>
	/// A label object: a GameObject that shows a text while it is active.
	/// </summary>
	static GameObject Label (GameObject parent, string name, string text) {
		return Text(parent, name, text).gameObject;
	}

	/// <summary>
	/// Gives each empty public field of c of a GameObject, Transform or component type a new child
	/// named after the field, and each Texture2D field a texture. Arrays and links are set by hand.
	/// </summary>
	static void Fill (Component c, params string[] skip) {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType;
			if (f.GetValue(c) != null || skip.Contains(f.Name)) {
				continue;
			}
			if (t == typeof(GameObject)) {
				f.SetValue(c, Add(Obj(c.gameObject, f.Name), typeof(Renderer)).gameObject);
			} else if (t == typeof(Transform)) {
				f.SetValue(c, Obj(c.gameObject, f.Name).transform);
			} else if (t == typeof(Texture2D)) {
				f.SetValue(c, Tex(f.Name));
			} else if (t.IsSubclassOf(typeof(Component)) && !t.IsAbstract) {
				f.SetValue(c, Add(Obj(c.gameObject, f.Name), t));
			}
		}
	}

	static Texture2D Tex (string name) {
		Texture2D tex = new Texture2D(4, 4);
		tex.name = name;
		return tex;
	}

	static Texture2D[] Texes (string name, int n) {
		Texture2D[] a = new Texture2D[n];
		for (int i = 0; i < n; i++) {
			a[i] = Tex(name + i);
		}
		return a;
	}

	/// <summary>
	/// A SuperFlag on go: one CountryScript child per country, and a glow.
	/// </summary>
	static SuperFlag AddFlag (GameObject go) {
		SuperFlag f = (SuperFlag)Add(go, typeof(SuperFlag));
		f.countries = new CountryScript[countries.Length];
		for (int i = 0; i < countries.Length; i++) {
			f.countries[i] = Child<CountryScript>(go, "flag_" + countries[i]);
			f.countries[i].countryName = countries[i];
			f.countries[i].body = f.countries[i].hjelm = f.countries[i].briller = f.countries[i].face = f.countries[i].hand = i;
		}
		f.theGlow = Obj(go, "theGlow");
		f.theGlow.AddComponent<Renderer>();
		return f;
	}

	static SuperFlag Flag (GameObject parent, string name) {
		return AddFlag(Obj(parent, name));
	}

	/// <summary>
	/// A score box: name, both rounds' lengths and scores, and the total.
	/// </summary>
	static PlayerIngameGUI ScoreBox (GameObject parent, string name) {
		PlayerIngameGUI g = Child<PlayerIngameGUI>(parent, name);
		Fill(g);
		return g;
	}

	static UIStateToggleBtn Toggle (MonoBehaviour target, string name, string method) {
		UIStateToggleBtn b = Child<UIStateToggleBtn>(target.gameObject, name);
		b.invokeTarget = target;
		b.invokeMethod = method;
		return b;
	}

	/// <summary>
	/// A template the scripts copy with Instantiate: outside the scene, no life cycle of its own.
	/// </summary>
	static T Prefab<T> (T c) where T : Component {
		Engine.MakePrefab(c.gameObject);
		return c;
	}

	// ---- "start": the splash, and the jukebox it keeps alive

	public static void StartScene () {
		Camera cam = Child<Camera>(null, "Main Camera");
		cam.gameObject.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);

		GameObject jukeBOX = Obj(null, "jukeBOX");
		JukeboxScript jukebox = jukeBOX.AddComponent<JukeboxScript>();
		jukebox.music = jukeBOX.AddComponent<AudioSource>();

		StartupOrchester splash = Child<StartupOrchester>(null, "splash");
		splash.jukeBOX = jukeBOX;
		splash.shouldLoad = true;
		splash.sceneToLoad = "menu";
		splash.fadeInTime = 1.0f;
		splash.hang1Time = 2.0f;
		splash.hang1FadeTime = 1.0f;
		splash.hang2FadeTime = 1.0f;
		splash.hang2Time = 2.0f;
		splash.fadeOutTime = 1.0f;
		splash.black = Child<SimpleSprite>(splash.gameObject, "black");
		splash.sprite1 = Child<SimpleSprite>(splash.gameObject, "sprite1");
		splash.sprite2 = Child<SimpleSprite>(splash.gameObject, "sprite2");
		splash.lasteTextRender = Text(splash.gameObject, "lasteText", "laster ...").renderer;
		splash.lasteTextRender.enabled = false;
		Fill(splash);
	}

	// ---- "menu": four pages the GUI camera swooshes between, the loading panel, the high-score list

	public static void MenuScene () {
		string url = Program.server;

		Camera cam = Child<Camera>(null, "guiCam");
		cam.gameObject.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		GUIScaler scaler = Child<GUIScaler>(null, "GUI");
		scaler.guiCam = cam;
		GameObject gui = scaler.gameObject;

		string[] pageNames = { "modePage", "playersPage", "settingsPage", "newsPage" };
		GameObject[] page = new GameObject[pageNames.Length];
		SwoshGUI swosh = cam.gameObject.AddComponent<SwoshGUI>();
		swosh.swooshSpeed = 0.2f;
		swosh.scenes = new SwoshGUIScene[pageNames.Length];
		for (int i = 0; i < page.Length; i++) {
			page[i] = Obj(gui, pageNames[i], 960 * i, 0, 0);
			SwoshGUIScene s = page[i].AddComponent<SwoshGUIScene>();
			s.posTarget = Obj(page[i], "posTarget", 960 * i, 0, -10).transform;
			s.lookTarget = Obj(page[i], "lookTarget", 960 * i, 0, 0).transform;
			swosh.scenes[i] = s;
		}

		// page 1: the players, their boxes, dots and flags
		PlayerBoxScript box = Child<PlayerBoxScript>(page[1], "playerBox");
		box.guiCam = cam;
		box.motionSpeed = 0.5f;
		box.playerList = Child<UIScrollList>(page[1], "playerList");
		box.playerCount = Text(page[1], "playerCount", string.Empty);
		box.addMorePlayersButton = Label(page[1], "addMorePlayersButton", "+ spiller");
		box.addMorePlayersButton.transform.position = new Vector3(960, -200, 0);

		box.dotIndicator = Child<PlayerSelectedDotIndicator>(page[1], "dotIndicator");
		box.dotIndicator.dots = new SmallOnOffDot[3];
		for (int i = 0; i < 3; i++) {
			box.dotIndicator.dots[i] = Child<SmallOnOffDot>(box.dotIndicator.gameObject, "dot" + i);
			Fill(box.dotIndicator.dots[i]);
		}

		FlagListPopulator flags = Child<FlagListPopulator>(page[1], "flagList");
		flags.gameObject.AddComponent<UIScrollList>();
		flags.playerBox = box;
		UIListItem flagFab = Child<UIListItem>(null, "flagFab");
		AddFlag(flagFab.gameObject);
		flags.flagFab = Prefab(flagFab);
		box.flagList = flags;

		// the player box prefab: two text fields that commit to updatePlayerInfo, flag, suit, remove button
		UIListItemContainer boxFab = Child<UIListItemContainer>(null, "playerBoxFab");
		PlayerSetup setup = boxFab.gameObject.AddComponent<PlayerSetup>();
		setup.inputBoxes = Obj(boxFab.gameObject, "inputBoxes");
		setup.playerName = Child<UITextField>(setup.inputBoxes, "playerName");
		setup.playerNumber = Child<UITextField>(setup.inputBoxes, "playerNumber");
		setup.playerName.invokeTarget = setup.playerNumber.invokeTarget = setup;
		setup.playerName.invokeMethod = setup.playerNumber.invokeMethod = "updatePlayerInfo";
		setup.superFlag = Flag(boxFab.gameObject, "superFlag");
		setup.superDrakt = Child<DraktScript>(boxFab.gameObject, "superDrakt");
		setup.superDrakt.textures = Texes("drakt", countries.Length);
		setup.removeButton = Label(boxFab.gameObject, "removeButton", "fjern");
		setup.pixelHack = 12f;
		Fill(setup, "boxList");
		box.playboxFab = Prefab(boxFab);
		Fill(box);

		// page 0: the game mode; the start button is on page 1
		GameModeSetup mode = Child<GameModeSetup>(page[0], "gameMode");
		mode.playerBox = box;
		PixelHack logo = Child<PixelHack>(page[0], "logo");
		logo.pixelHackX = 10f;
		logo.pixelHackY = 4f;
		PixelHack2 startButton = Child<PixelHack2>(page[1], "startButton");
		startButton.pixelHackX = 20f;
		startButton.gameObject.AddComponent<SpriteText>().Text = "start";

		// page 2: the settings
		settingsScreen settings = Child<settingsScreen>(page[2], "settingsScreen");
		settings.music = Toggle(settings, "music", "musicSwitch");
		settings.sounds = Toggle(settings, "sounds", "soundsSwitch");
		settings.net3g = Toggle(settings, "net3g", "net3GSwitch");

		// page 3: the contest text, the results list, the results fetcher
		DescriptionText description = Child<DescriptionText>(page[3], "description");
		description.url = url + "/contest.json";
		description.loader = Label(description.gameObject, "loader", "laster ...");
		description.textFab = Prefab(Child<UIListItemContainer>(null, "textFab"));
		Fill(description);

		NTOddsNews news = Child<NTOddsNews>(page[3], "oddsNews");
		news.url = url + "/results.json";
		news.scrollList = Child<UIScrollList>(news.gameObject, "resultsList");
		news.scoreFab = Prefab(Child<UIListItemContainer>(null, "scoreFab"));
		news.progressAnim = Label(news.gameObject, "progressAnim", "henter ...");
		news.errorMessage = Label(news.gameObject, "errorMessage", "MANGLER NETTFORBINDELSE");

		NTOddsFetcher results = Child<NTOddsFetcher>(page[3], "oddsFetcher");
		results.url = url + "/results.json";

		// the high-score list, hidden unless the game asked for it
		HighscoreFetcher highscore = Child<HighscoreFetcher>(gui, "highscore");
		highscore.list = Child<UIScrollList>(highscore.gameObject, "highscoreList");
		UIListItemContainer row = Child<UIListItemContainer>(null, "highscoreRow");
		PlayerHighScoreItem rowItem = row.gameObject.AddComponent<PlayerHighScoreItem>();
		rowItem.superFlag = Flag(row.gameObject, "superFlag");
		Fill(rowItem);
		highscore.rowFab = Prefab(row);

		// The buttons: the host's "tap" of a method is a tap on its button, refused while the button is
		// hidden. The start button calls PlayerBoxScript.startingAGame and brings the loading panel in
		// (Program.alsoOnTap).
		GameObject loading = Obj(gui, "loadingPanel");
		UIPanel panel = loading.AddComponent<UIPanel>();
		LoadSceneAfterFade loadGame = loading.AddComponent<LoadSceneAfterFade>();
		loadGame.levelToLoad = "game";
		loadGame.textRenderer = Text(loading, "loadingText", "laster spillet ...").renderer;
		loadGame.textRenderer.enabled = false;
		loading.SetActiveRecursively(false);
		Program.alsoOnTap["PlayerBoxScript.startingAGame"] = panel.BringIn;
		Program.buttons["PlayerBoxScript.startingAGame"] = c => startButton.gameObject;
		Program.buttons["PlayerBoxScript.addPlayer"] = c => ((PlayerBoxScript)c).addMorePlayersButton;
		Program.buttons["PlayerSetup.removePlayer"] = c => ((PlayerSetup)c).removeButton;
	}

	// ---- "game": the loading screen, and the game root it wakes

	public static void GameScene () {
		string url = Program.server;

		GameObject load = Obj(null, "loadScene");
		Child<Camera>(load, "loadCam");
		LoadingScreen loader = load.AddComponent<LoadingScreen>();
		loader.theLoadScene = load;
		loader.anim = Child<PackedSprite>(load, "anim");
		loader.black = Child<SimpleSprite>(load, "black");
		loader.funnyMessage = Text(load, "funnyMessage", string.Empty);
		loader.funnyMessagesWhileLoading = new string[] { "Smorer skiene ...", "Maker unnarennet ...", "Sjekker vinden ..." };
		loader.showEachMessageSeconds = 1.0f;
		loader.fadeLengthSeconds = 2.0f;
		LoadingAnimScript spinner = load.AddComponent<LoadingAnimScript>();
		spinner.animSpeed = 180f;
		spinner.loadingSprite = loader.anim.gameObject;
		spinner.loadingText = Text(load, "loadingText", "laster ...");

		GameObject game = Obj(null, "gameScene");
		loader.theGameScene = game;

		// the hill: the jumper, the camera that follows him, wind, snow, trees, the fade-in
		Camera cam = Child<Camera>(game, "Main Camera");
		cam.gameObject.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 2, -6);
		HopperMovement hopper = Child<HopperMovement>(game, "hopper");
		hopper.MainCam = cam;
		hopper.animertHopper = Child<Animation>(hopper.gameObject, "animertHopper").gameObject;
		hopper.skygge = Obj(game, "skygge").transform;
		Fill(hopper);
		cam.gameObject.AddComponent<Kamerakontroll>().target = hopper.transform;

		WindMaker wind = Child<WindMaker>(game, "windsock");
		wind.transform.position = new Vector3(40, -20, 8);
		wind.MainCamera = cam;
		wind.anim = Child<Animation>(wind.gameObject, "anim").transform;
		Fill(wind);
		Child<ParticleEmitter>(game, "snow").gameObject.AddComponent<Partikkelanimator>();
		for (int i = 0; i < 2; i++) {
			GeneriskGranBiheivjor tree = Child<GeneriskGranBiheivjor>(game, "tree" + i);
			tree.transform.position = new Vector3(60 + 80 * i, -40 - 40 * i, 10 + 2 * i);
			tree.trend = tree.renderer;
		}
		Child<AutoFadeIn>(game, "fadeIn").fadeInTime = 2.0f;

		// the GUI
		Camera guiCam = Child<Camera>(game, "guiCam");
		GUIScaler scaler = Child<GUIScaler>(game, "GUI");
		scaler.guiCam = guiCam;
		GameObject gui = scaler.gameObject;
		IngameGUIMaster master = Child<IngameGUIMaster>(gui, "ingameGUI");
		master.international = !Program.national;
		master.showJudgesFor = 10f;
		master.tipsStart = Label(gui, "tipsStart", "trykk for a slippe bommen");
		master.tipsJump = Label(gui, "tipsJump", "trykk for a hoppe!");
		master.tipsLand = Label(gui, "tipsLand", "trykk for a lande");
		master.tapControll = Label(gui, "tapControll", "venstre / hoyre: balanse");

		WindDisplay windDisplay = Child<WindDisplay>(gui, "windDisplay");
		windDisplay.speedText = Text(windDisplay.gameObject, "speedText", "vind");
		windDisplay.windText = Text(windDisplay.gameObject, "windText", string.Empty);
		Fill(windDisplay);
		master.windDisplay = windDisplay.gameObject;

		master.super = Obj(gui, "super");
		master.super.AddComponent<EZScreenPlacement>();
		master.smallSuper = Obj(master.super, "smallSuper");
		master.topScore = Obj(master.super, "topScore");
		master.scoreTop = Text(master.topScore, "scoreTop", string.Empty);
		master.scoreTopLabel = Text(master.topScore, "scoreTopLabel", string.Empty);
		master.superScore = Obj(master.super, "superScore");
		master.playerGame = ScoreBox(master.superScore, "playerGame");
		master.playerGameRound1 = Child<PlayerIngameGUI>(master.super, "playerGameRound1");
		master.playerGameRound1.playerName = Text(master.playerGameRound1.gameObject, "playerName", string.Empty);
		master.roundOf = Text(master.super, "roundOf", string.Empty);
		master.playerFlag = Flag(master.super, "playerFlag");
		master.superJudge = Obj(master.super, "superJudge");
		master.judges = new SpriteText[5];
		for (int i = 0; i < 5; i++) {
			master.judges[i] = Text(master.superJudge, "judge" + (i + 1), string.Empty);
		}
		master.endGame = Obj(gui, "endGame");
		master.playersEnd = new PlayerIngameGUI[3];
		for (int i = 0; i < 3; i++) {
			master.playersEnd[i] = ScoreBox(master.endGame, "playersEnd" + (i + 1));
		}

		BackToMainMenu back = Child<BackToMainMenu>(gui, "backToMainMenu");
		back.levelToLoad = "menu";
		back.fadeDuration = 1.5f;
		back.crowdy = hopper.CrowdSound;
		back.laodingText = Label(back.gameObject, "laodingText", "laster menyen ...");
		back.black = Child<SimpleSprite>(back.gameObject, "black");

		game.SetActiveRecursively(false);

		// The Norwegian edition's end screen sits outside the game root, so waking the game does not
		// show it: IngameGUIMaster brings in the banner or the odds bomb at the end, and the many-odds
		// view on request.
		GameObject nt = Obj(null, "NTGUI");
		LottoBanner lotto = Child<LottoBanner>(nt, "lotto");
		lotto.webButton = Child<UIBtnWWW>(lotto.gameObject, "webButton");
		GameObject fetcher = Obj(null, "bannerFetcher");
		fetcher.AddComponent<NTBannerFetcher>().banner_info_url = url + "/banner.json";
		fetcher.AddComponent<TextureWWWCacher>();
		Engine.MakePrefab(fetcher);
		lotto.singletonPrefab = fetcher;
		Fill(lotto);
		master.lotto = lotto;

		NTOddsBombe bomb = Child<NTOddsBombe>(nt, "oddsBombe");
		bomb.url = url + "/results.json";
		bomb.maxCharacters = 24;
		bomb.oddsGamesParent = Obj(bomb.gameObject, "oddsGames");
		bomb.oddsLines = new SpriteText[4];
		for (int i = 0; i < 4; i++) {
			bomb.oddsLines[i] = Text(bomb.oddsGamesParent, "oddsLine" + (i + 1), string.Empty);
		}
		bomb.progressAnim = Label(bomb.gameObject, "progressAnim", "henter resultater ...");
		bomb.errorMessage = Label(bomb.gameObject, "errorMessage", "MANGLER NETTFORBINDELSE");
		master.oddsBombe = bomb;

		NTOddsGames odds = Child<NTOddsGames>(nt, "NTManyOdds");
		odds.url = url + "/odds.json";
		odds.scrollList = Child<UIScrollList>(odds.gameObject, "oddsList");
		NTOddsGameItem item = Child<NTOddsGameItem>(null, "oddsGameFab");
		item.gameObject.AddComponent<UIListItemContainer>();
		item.subtext = Text(item.gameObject, "subtext", string.Empty);
		item.score = Text(item.gameObject, "score", string.Empty);
		item.liveSymbol = Label(item.gameObject, "liveSymbol", "LIVE");
		item.cell = Label(item.gameObject, "cell", "odd row");
		Engine.MakePrefab(item.gameObject);
		odds.scoreFab = item.GetComponent<UIListItemContainer>();
		odds.progressAnim = Label(odds.gameObject, "progressAnim", "henter odds ...");
		odds.errorMessage = Label(odds.gameObject, "errorMessage", "MANGLER NETTFORBINDELSE");
		master.NTManyOdds = odds.gameObject;

		nt.SetActiveRecursively(false);
	}
}
