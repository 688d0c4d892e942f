// The scenes, built in code in their plainest working form: the objects, components, field
// values and references the scripts read. Build order: menu, main, shop, balls, info, scores.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static GameObject Obj(string name, GameObject parent = null, Vector3 local = default(Vector3))
	{
		GameObject go = new GameObject(name);
		// With a parent, local becomes the local offset and the rotation is reset to the parent's.
		// Without one, local is used as the world position.
		if (parent != null) { go.transform.parent = parent.transform; go.transform.localPosition = local; go.transform.localRotation = Quaternion.identity; }
		else go.transform.position = local;
		return go;
	}

	public static GameObject Ui(string name, GameObject parent, Vector3 local = default(Vector3))
	{
		// UI objects get a RectTransform, which Game relies on when it casts the TimeBar's
		// transform. The offset is applied as a local position whether or not there is a parent.
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = local;
		return go;
	}

	public static SphereCollider Trigger(GameObject go, float radius)
	{
		SphereCollider c = go.AddComponent<SphereCollider>();
		// Every collider made here is a trigger. The ball and ship colliders are added directly
		// instead and stay solid.
		c.radius = radius; c.isTrigger = true;
		return c;
	}

	static Text Label(string name, GameObject parent, string text = "", Vector3 local = default(Vector3))
	{
		Text t = Ui(name, parent, local).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Img(string name, GameObject parent, float alpha = 1, Vector3 local = default(Vector3))
	{
		Image i = Ui(name, parent, local).AddComponent<Image>();
		// The image is tinted white, and alpha sets only its opacity.
		i.color = new Color(1, 1, 1, alpha);
		return i;
	}

	static GameObject Panel(string name, GameObject parent, Vector3 local = default(Vector3))
	{
		GameObject go = Ui(name, parent, local);
		// Panels start inactive, unlike plain Ui objects such as IntroPanel.
		go.SetActive(false);
		return go;
	}

	static GameObject Camera(string name, AudioClip music, float volume = 1)
	{
		GameObject cam = Obj(name);
		// The camera is tagged MainCamera, and its AudioSource loops the scene music. Menu, Shop
		// and Balls call Play on it; Game does not.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		AudioSource a = cam.AddComponent<AudioSource>();
		a.clip = music; a.loop = true; a.volume = volume;
		return cam;
	}

	static SmoothChangeScene Fade(GameObject canvas, AudioSource music)
	{
		SmoothChangeScene fade = Obj("Fade").AddComponent<SmoothChangeScene>();
		fade.myAudio = music;
		fade.myDarkImage = Img("DarkImage", canvas, 1);
		// This overwrites the tint Img set, so the fade image starts as fully opaque black.
		fade.myDarkImage.color = new Color(0, 0, 0, 1);
		return fade;
	}

	static NewSpawn Spawner(GameObject parent, int maxPoints, float ratio)
	{
		GameObject go = Obj("SpawnerController", parent);
		// A single child named Point sits 10 above the SpawnerController, which itself sits at the
		// parent's origin.
		Obj("Point", go, new Vector3(0, 10, 0));
		NewSpawn s = go.AddComponent<NewSpawn>();
		s.Dust = Assets.gemPrefab; s.mine1 = Assets.mine; s.mineBig1 = Assets.bigMine; s.barrier = Assets.barrier;
		s.stick = Assets.stick; s.universalParent = Assets.web; s.Spawner = Assets.spawnPoint;
		// maxPoints goes into _TopNumRandom unchanged. Both callers pass 3 and a ratio of 1.
		s.ratio = ratio; s._TopNumRandom = maxPoints;
		return s;
	}

	static TileStats[] Tiles(int[] prices)
	{
		GameObject parent = Obj("Tiles");
		TileStats[] tiles = new TileStats[Assets.tiles.Length];
		for (int i = 0; i < tiles.Length; i++)
		{
			// Each tile object is named after its texture. prices is read by the same index, so a
			// shorter prices array throws IndexOutOfRangeException.
			tiles[i] = Obj(Assets.tiles[i].name, parent).AddComponent<TileStats>();
			tiles[i].tileName = Assets.tiles[i].name; tiles[i].myTexture = Assets.tiles[i]; tiles[i].price = prices[i];
		}
		return tiles;
	}

	/// <summary>
	/// Game and Shop both size their model arrays from this list. Shop's three ship prices are
	/// matched to it by index.
	/// </summary>
	static readonly string[] shipNames = { "SkyReaver", "Falcon", "Nova" };

	public static void Menu()
	{
		GameObject cam = Camera("Camera", Assets.menuTheme);
		AudioSource music = cam.GetComponent<AudioSource>();
		music.Play();
		GameObject canvas = Ui("Canvas", null);
		Label("Title", canvas, "TUNNEL", new Vector3(0, 300, 0));

		GameObject managerObject = Obj("MenuManager");
		menuMaganer m = managerObject.AddComponent<menuMaganer>();
		managerObject.AddComponent<GoogleServicesManager>();
		m.mySmoothChangeScene = Fade(canvas, music);
		m.myAudioSource = music;
		m.myBloom = cam.AddComponent<FastBloom>();
		// These are the same tile prices as Shop, so both scenes show one price per texture.
		m.myTiles = Tiles(new[] { 0, 20, 60 });
		m.myTileMat = Assets.tunnel;
		m.myRotMove = Obj("Ship", null, new Vector3(0, 0, 20)).AddComponent<rotatonMove>();
		m.myRotMove.rotSpeed = 50;
		m.socialPanel = Panel("SocialPanel", canvas);
		m.CredtisPanel = Panel("CreditsPanel", canvas);
		Label("CreditsText", m.CredtisPanel, "Made by the tunnel team");
		m.noInternet = Label("NoInternet", canvas);
		m.achievText = Label("AchievText", canvas, "Achievements");
		m.fameScoreText = Label("FameScoreText", canvas, "Hall of Fame");
		m.achievImage = Img("AchievImage", canvas);
		m.fameScoreImage = Img("FameScoreImage", canvas);

		// One slider fills both fields, with a range of 0.2 to 2 and a start of 0.5. The listener
		// is attached after the start value is set.
		m.sensitivtySlider = m.mySlider = Ui("SensitivitySlider", canvas).AddComponent<Slider>();
		m.sensitivtySlider.minValue = 0.2f; m.sensitivtySlider.maxValue = 2; m.sensitivtySlider.value = 0.5f;
		m.sensitivtySlider.onValueChanged.AddListener(m.AccuracyChanged);
		m.musicToggle = Toggle("MusicToggle", canvas, true, m.OnMusicToglle);
		m.vibrToggle = Toggle("VibrationToggle", canvas, true, m.OnVibrToglle);
		m.visualToggle = Toggle("VisualToggle", canvas, false, m.OnVisualToglle);
		m.bloomToggle = Toggle("BloomToggle", canvas, true, m.OnBloomToglle);

		// The menu's spawner hangs under a bare Tube object 60 ahead of the origin, without the
		// tunnel mesh that Game gives its spawner.
		GameObject tube = Obj("Tube", null, new Vector3(0, 0, 60));
		Spawner(tube, 3, 1);
	}

	static Toggle Toggle(string name, GameObject parent, bool on, System.Action<bool> handler)
	{
		Toggle t = Ui(name, parent).AddComponent<Toggle>();
		// isOn is set before the handler is attached.
		t.isOn = on;
		t.onValueChanged.AddListener(handler);
		return t;
	}

	public static void Game()
	{
		GameObject canvas = Ui("Canvas", null);
		GameObject cam = Camera("Camera", Assets.normalTheme, 0.3f);
		// This equals CameraPoint's world position: player (0, 0, −1800) plus the local (0, −4,
		// −12) through an unrotated rotator. The camera therefore starts on its follow target.
		cam.transform.position = new Vector3(0, -4, -1812);
		AudioSource music = cam.GetComponent<AudioSource>();
		Camera camera = cam.GetComponent<Camera>();
		Crease crease = cam.AddComponent<Crease>();
		FastBloom bloom = cam.AddComponent<FastBloom>();

		// The tunnel's head, disabled until the intro ends, carries the spawner;
		// it comes first, so the spawner measures its ring before the level manager rebuilds it.
		GameObject head = Obj("Tunnel");
		newProceduralmeshMaking mesh = head.AddComponent<newProceduralmeshMaking>();
		mesh.prefab = Assets.segment; mesh.range = 15; mesh.numPoints = 8; mesh.ratio = 0.2f;
		mesh.enabled = false;
		NewSpawn spawner = Spawner(head, 3, 1);

		// Then the managers, so every script can be handed the others.
		GameManager game = Obj("GameManager").AddComponent<GameManager>();
		IntroManager intro = Obj("IntroManager").AddComponent<IntroManager>();
		GameObject levelObject = Obj("LevelManager");
		levelManager level = levelObject.AddComponent<levelManager>();
		// The level and score managers are added disabled, like the tunnel mesh and the player's
		// CameraMove.
		level.enabled = false;
		ScoreManager score = Obj("ScoreManager").AddComponent<ScoreManager>();
		score.enabled = false;
		BarrierManager barriers = Obj("BarrierManager").AddComponent<BarrierManager>();
		// SoundManager sits on the camera, whose AudioSource is the music it turns off.
		SoundManager sound = cam.AddComponent<SoundManager>();
		AchievManager achiev = Obj("AchievManager").AddComponent<AchievManager>();
		achiev.myGoogleServicesManager = Obj("GoogleServices").AddComponent<GoogleServicesManager>();
		PanelManager panels = Obj("PanelManager").AddComponent<PanelManager>();
		resurectManager resurect = Obj("ResurectManager").AddComponent<resurectManager>();
		EffectManager effects = Obj("EffectManager").AddComponent<EffectManager>();
		TimeManager time = Obj("TimeManager").AddComponent<TimeManager>();
		SwaqManager swag = Obj("SwaqManager").AddComponent<SwaqManager>();
		GameObject lightObject = Obj("Light");
		Light light = lightObject.AddComponent<Light>();
		LightAndEffects lights = lightObject.AddComponent<LightAndEffects>();
		rippleManager ripples = Ui("RippleManager", canvas).AddComponent<rippleManager>();
		AddsManager adds = Obj("AddsManager").AddComponent<AddsManager>();
		SmoothChangeScene fade = Fade(canvas, music);

		// The player: the root follows the path, the rotator turns round the axis, the ship sits on the wall.
		// The intro's six steps of 300 bring the player to z 0, where SkipIntro sends it too.
		GameObject player = Obj("Player", null, new Vector3(0, 0, -1800));
		CameraMove follow = player.AddComponent<CameraMove>();
		follow.myTunel = mesh;
		// The path follower starts disabled; only its tunnel reference is set here.
		follow.enabled = false;
		GameObject rotator = Obj("Rotator", player);
		rotatonMove rot = rotator.AddComponent<rotatonMove>();
		// The ship sits 10 below the rotator's axis. It is the only object under the player with a
		// solid collider and PlayerColl.
		GameObject ship = Obj("Ship", rotator, new Vector3(0, -10, 0));
		ship.AddComponent<SphereCollider>().radius = 1;
		PlayerColl coll = ship.AddComponent<PlayerColl>();
		GameObject cameraPoint = Obj("CameraPoint", rotator, new Vector3(0, -4, -12));
		// A radius-20 trigger tagged wall trails 60 behind the player's root and moves with it,
		// not with the rotator.
		GameObject wall = Obj("Wall", player, new Vector3(0, 0, -60));
		wall.tag = "wall";
		Trigger(wall, 20);

		// The visible model is a separate root object placed at the ship's world position at build
		// time, (0, −10, −1800), and pointed at the ship through phantom.target.
		GameObject phantomObject = Obj("ShipModel", null, ship.transform.position);
		modelPhantom phantom = phantomObject.AddComponent<modelPhantom>();
		phantom.target = ship.transform;
		GameObject spin = Obj("Spin", phantomObject);
		GameObject[] models = new GameObject[shipNames.Length];
		// All three ship models start inactive, and the same array is handed to
		// GameManager.myModels.
		for (int i = 0; i < models.Length; i++) { models[i] = Obj(shipNames[i], spin); models[i].SetActive(false); }
		GameObject stars = Obj("Stars", phantomObject);
		// The stars start both inactive and at zero scale.
		stars.transform.localScale = Vector3.zero;
		stars.SetActive(false);
		GameObject shieldObject = Obj("Shield", phantomObject);
		Shield shield = shieldObject.AddComponent<Shield>();
		shield.myMat = Assets.shield;
		shieldObject.SetActive(false);
		TextMesh scoreMesh = Obj("ScoreMesh", phantomObject, new Vector3(0, 3, 0)).AddComponent<TextMesh>();
		// The outline copy sits 0.1 further along z than the score text at the same height.
		TextMesh scoreOutline = Obj("ScoreMeshOutline", phantomObject, new Vector3(0, 3, 0.1f)).AddComponent<TextMesh>();

		CameraSmoothFollow camFollow = cam.AddComponent<CameraSmoothFollow>();
		camFollow.target = cameraPoint.transform;
		camFollow.brokenScreen = Img("BrokenScreen", canvas, 0.8f).gameObject;
		// The broken-screen overlay is 0.8 alpha and starts hidden.
		camFollow.brokenScreen.SetActive(false);
		bestIntepretor interpretor = cam.AddComponent<bestIntepretor>();
		interpretor.myRippleManager = ripples;
		interpretor.rate = 0.1f;

		// Slow-time boxes on the path, since no script spawns them.
		for (int i = 1; i <= 40; i++)
		{
			// Forty boxes sit at z 1500, 3000, … up to 60000, each a radius-15 trigger tagged
			// slowTime.
			GameObject box = Obj("SlowBox", null, new Vector3(0, 0, 1500 * i));
			box.tag = "slowTime";
			Trigger(box, 15);
		}

		// The UI.
		GameObject scoreLabel = Ui("ScoreLabel", canvas, new Vector3(0, 320, 0));
		score.lblScore = Label("Score", scoreLabel, "0");
		score.lblCombo = Label("Combo", scoreLabel);
		GameObject fuelSign = Ui("FuelSign", canvas, new Vector3(-560, 300, 0));
		score.fuelRing = Img("FuelRing", fuelSign);
		score.fuelLevel = Img("FuelLevel", fuelSign);
		Image background = Img("PanelBackground", canvas, 0);
		// The background ends up transparent black, since Img's white tint is replaced.
		background.color = new Color(0, 0, 0, 0);
		Image vintage = Img("VintageBackground", canvas, 0.6f);
		Text swipeCounter = Label("SwipeCounter", canvas);
		swipeCounter.fontSize = 40;
		FlippingText title = Label("EventTitle", canvas, "", new Vector3(0, 500, 0)).gameObject.AddComponent<FlippingText>();
		// The event title is built at y 500 with an endPos of y 200. The info button below goes
		// from x 700 to x 560 the same way.
		title.endPos = new Vector3(0, 200, 0);
		Animator titleAnimator = title.gameObject.AddComponent<Animator>();
		FlippingText infoButton = Label("InfoButton", canvas, "?", new Vector3(700, 250, 0)).gameObject.AddComponent<FlippingText>();
		infoButton.endPos = new Vector3(560, 250, 0);
		GameObject infoPanel = Panel("InfoPanel", canvas);
		infoPanel.AddComponent<Text>();
		GameObject pipesPanel = Panel("PipesPanel", canvas);
		Label("PipesInfo", pipesPanel, "Swipe across the screen to cut the pipes");
		GameObject pumpPanel = Panel("PumpItPanel", canvas);
		Image powerRing = Img("PowerRing", pumpPanel);
		Text tapLabel = Label("TapLabel", pumpPanel, "0");
		ringRippleScript pumpRipple = Img("PumpRipple", pumpPanel, 0.8f).gameObject.AddComponent<ringRippleScript>();
		pumpRipple.speed = 2; pumpRipple.CountDown = 3; pumpRipple.rate = 0.05f;
		GameObject losePanel = Panel("LosePanel", canvas);
		Image timeBar = Img("TimeBar", losePanel);
		((RectTransform)timeBar.transform).sizeDelta = new Vector2(800, 40);
		GameObject watchAd = Ui("WatchAdButton", losePanel);
		watchAd.AddComponent<Button>();
		Text watchAdInfo = Label("WatchAdInfo", losePanel, "Watch an ad to fly on", new Vector3(0, -100, 0));
		watchAdInfo.gameObject.AddComponent<floatingText>();
		// IntroPanel is made with Ui, not Panel, so it starts active while its Arrows child starts
		// inactive.
		GameObject introPanel = Ui("IntroPanel", canvas);
		Image introImage = introPanel.AddComponent<Image>();
		GameObject arrows = Ui("Arrows", introPanel);
		arrows.SetActive(false);
		Text introInfo = Label("IntroInfo", introPanel, "Tap Next to start the tour");
		GameObject niceObject = Label("NiceText", canvas).gameObject;
		NiceText nice = niceObject.AddComponent<NiceText>();
		// The NiceText is given the Text on its own object.
		nice.myText = niceObject.GetComponent<Text>();
		nice.myAnimator = niceObject.AddComponent<Animator>();
		nice.animatorCount = 3;

		game.myScoreManager = score; game.mySpawner = spawner; game.myPlayerFollowMove = follow; game.myPlayerRotMove = rot;
		game.myMeshGenereting = mesh; game.myLightScript = lights; game.myCameraFollow = camFollow; game.myPhantomFollow = phantom;
		// The starting speed of 60 is below the max of 75, and the game time is set to 120.
		game.myLevelManager = level; game.maxGameSpeed = 75; game.GameSpeed = 60; game.myGameTime = 120;
		game.mySmoothChangeScene = fade; game.myBloom = bloom; game.myModels = models; game.myTiles = Assets.tiles;
		// The curve is linear from (0, 0) to (1, 1).
		game.myMaterial = Assets.tunnel; game.myHardnesCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

		intro.myGameManager = game; intro.scoreLabel = scoreLabel; intro.fueelSign = fuelSign; intro.panelImage = introImage;
		intro.panel = introPanel; intro.arrows = arrows; intro.infoLabel = introInfo; intro.gem = Assets.gemPrefab; intro.mine = Assets.mine;
		intro.player = player.transform; intro.spawner = spawner.transform; intro.myMusicHadler = interpretor; intro.myMusicManager = sound;
		intro.speed = 1;
		// functionsName and infos are read side by side, so both must keep the same count, six
		// now, and the same order.
		intro.functionsName = new[] { "ShowMoving", "ShowFuelLabel", "ShowGem", "ShowMine", "DodgeMine", "LastWords" };
		intro.infos = new[] {
			"Hold the left or right half of the screen to fly round the tunnel",
			"This is your fuel: it leaks all the time",
			"Gems refill your fuel: fly into this one",
			"Mines cost fuel: keep away from this one",
			"Dodge the mine!",
			"Well done. Tap Next to fly" };

		// The spawner gets the level manager here, after both exist.
		spawner.myLevelManager = level;
		level.myScoreManager = score; level.mySpawner = spawner; level.myPlayerFollowMove = follow; level.myPlayerRotMove = rot;
		level.myMeshGenereting = mesh; level.myLightScript = lights; level.myBarrierManager = barriers; level.mySoundManager = sound;
		level.myAchievManager = achiev; level.myCrease = crease; level.myGem = Assets.gemPrefab; level.levelBar = Img("LevelBar", canvas);
		// Levels last 60 seconds with a bar refresh rate of 1. mySpawnerController is the
		// spawner's own object under the tunnel head.
		level.LevelTimeInSec = 60; level.refreshBarRate = 1; level.mySpawnerController = spawner.gameObject;
		level.myEventController = Assets.eventMarker; level.myFlippingText = title; level.myFlippingTextAnimator = titleAnimator;
		// Event phases are set to 15 and non-event phases to 20.
		level.myLevelText = Label("LevelText", canvas); level.myCameraRotating = camFollow; level.eventTime = 15; level.noEventTime = 20;
		level.myBlackColor = new Color(0.05f, 0.05f, 0.05f); level.myInfoButton = infoButton; level.myInfoPanel = infoPanel;
		level.myPanelManager = panels;

		// Fuel starts at 100 with a leak speed of 0.5.
		score.procMesh = mesh; score.mySoundManager = sound; score.scoreCounterRatio = 1; score.myFuel = 100; score.FuelLeakSpeed = 0.5f;
		score.model = spin.transform; score.stars = stars; score.TextMeshScore = scoreMesh; score.TextMeshScoreOutline = scoreOutline;
		score.myResurectManager = resurect; score.myResurectMenu = pumpPanel; score.myAchievManager = achiev;

		barriers.shards = Assets.shards; barriers.myScoreManager = score; barriers.myLevelManager = level;
		barriers.maxPipe = new Pipe();
		barriers.myPipes = new Pipe[5];
		// Five pipes plus maxPipe are each given a new Pipe, so no slot starts null.
		for (int i = 0; i < barriers.myPipes.Length; i++) barriers.myPipes[i] = new Pipe();
		barriers.mySwipeCounterText = swipeCounter; barriers.mySwagManager = swag; barriers.myAudioManager = sound;
		barriers.myPanelManager = panels; barriers.myPipesPanel = pipesPanel; barriers.myAchievManager = achiev;

		sound.glassBreakSounds = Assets.glass; sound.whoopSounds = Assets.whoop; sound.titleGetInSounds = Assets.textIn;
		sound.powerUpsSounds = Assets.good; sound.badSounds = Assets.boom; sound.myAudioPlayer = Assets.audioPlayer;
		// The music volume of 0.3 matches the volume the camera's AudioSource was built with. At
		// most 5 sounds may play at once.
		sound.maxSoundsAtOnce = 5; sound.myCameraAudioSource = music; sound.mainSoundVolume = 0.3f;
		sound.normalTheme = Assets.normalTheme; sound.eventTheme = Assets.eventTheme;

		// The panel manager and the resurrect manager share the same lose panel, time bar and
		// countdown of 10, so changing one without the other splits them.
		panels._myBgImage = background; panels.TrueLoseItPanel = losePanel; panels.TimeBar = timeBar; panels.TimeCountDown = 10;
		panels.myInterpretor = interpretor; panels.myLightScript = lights; panels.mySpawnScript = spawner; panels.myRotationMove = rot;
		panels.myPlayerColl = coll; panels.myMeshGenerator = mesh; panels.myPlayerMove = follow; panels.myScoreManger = score;
		panels.myLevelManager = level; panels.myAudio = music;

		// A tap adds 10 fuel. The power target is 100 with a leak of 10.
		resurect.myScoreManager = score; resurect.myTapLabel = tapLabel; resurect.PumpItPanel = pumpPanel; resurect.fuelTapAdd = 10;
		resurect.myPowerRing = powerRing; resurect.needPower = 100; resurect.powerLeak = 10; resurect.TrueLoseItPanel = losePanel;
		resurect.TimeBar = timeBar; resurect.TimeCountDown = 10; resurect.watchAdButton = watchAd; resurect.watchAdInfo = watchAdInfo;
		resurect.myPanelManager = panels; resurect.myEffectManager = effects; resurect.myAddsManager = adds;

		effects.myShield = shield; effects.myPlayerColl = coll;
		time.myAudio = music; time.myVintageBG = vintage; time.mySwagManaager = swag; time.myAchievManager = achiev;
		swag.myNiceText = nice;
		// These are the phrases the swag manager's NiceText is given, in three groups.
		swag.slowTextArray = new[] { "Close one!", "Phew!", "That was near" };
		swag.strangeTextArray = new[] { "Strange...", "What was that?" };
		swag.niceTextArray = new[] { "Nice", "Great", "Sweet" };
		lights.cam = camera; lights.mylight = light; lights.myMaterial = Assets.tunnel; lights.gemMaterial = Assets.gem;
		ripples.myRipple = Assets.ripple; ripples.myRipple2 = Assets.ripple2; ripples.rate = 0.05f;
		// Player collisions report to the score, level and time managers, and use the good and bad
		// flying-text prefabs.
		coll.myManager = score; coll.BadText = Assets.badText; coll.GoodText = Assets.goodText; coll.myLevelManager = level; coll.myTimeManager = time;
	}

	public static void Shop()
	{
		GameObject cam = Camera("Camera", Assets.menuTheme);
		AudioSource music = cam.GetComponent<AudioSource>();
		music.Play();
		GameObject canvas = Ui("Canvas", null);
		ShopManager shop = Obj("ShopManager").AddComponent<ShopManager>();
		shop.mySmoothChangeScene = Fade(canvas, music);
		shop.myAudioSource = music;
		shop.myMat = Assets.tunnel;
		shop.myTiles = Tiles(new[] { 0, 20, 60 });
		shop.purchaseEffect = Assets.purchaseEffect;

		// Ship prices are indexed like shipNames, so the first ship costs 0.
		int[] prices = { 0, 50, 150 };
		GameObject hangar = Obj("Hangar");
		shop.myModels = new GameObject[shipNames.Length];
		shop.flyModels = new GameObject[shipNames.Length];
		// The fly-in path runs along x from −60 to 0 to 60 at z 40.
		shop.startPos = Obj("StartPos", null, new Vector3(-60, 0, 40)).transform;
		shop.stopPos = Obj("StopPos", null, new Vector3(0, 0, 40)).transform;
		shop.endPos = Obj("EndPos", null, new Vector3(60, 0, 40)).transform;
		for (int i = 0; i < shipNames.Length; i++)
		{
			GameObject model = Obj(shipNames[i], hangar);
			ShipStats stats = model.AddComponent<ShipStats>();
			stats.shipName = shipNames[i]; stats.price = prices[i];
			// The stats step linearly with the index. Ship 0 has power 0.3, agility 0.8, speed 0.5
			// and weigth 0.4; ship 2 has 0.7, 0.4, 0.7 and 0.8.
			stats.power = 0.3f + 0.2f * i; stats.agility = 0.8f - 0.2f * i; stats.speed = 0.5f + 0.1f * i; stats.weigth = 0.4f + 0.2f * i;
			shop.myModels[i] = model;
			// Each ship has two objects: a stats-carrying model under Hangar and a bare root copy
			// at the start position for flying in.
			shop.flyModels[i] = Obj(shipNames[i], null, shop.startPos.position);
		}
		// chosenModel is a fourth ShipStats on the Hangar itself with an empty name, not one of
		// the three ships.
		shop.chosenModel = hangar.AddComponent<ShipStats>();
		shop.chosenModel.shipName = "";
		// The current fly model starts as an empty placeholder at the stop position.
		shop._currFlyModel = Obj("EmptyBay", null, shop.stopPos.position);

		shop.navPanel = Ui("NavPanel", canvas);
		// The model and tile panels start 2000 to the right, off screen, while the nav panel sits
		// at the origin.
		shop.modelPanel = Ui("ModelPanel", canvas, new Vector3(2000, 0, 0));
		shop.modelPanel.AddComponent<showLocalPosition>();
		shop.tilePanel = Ui("TilePanel", canvas, new Vector3(2000, 0, 0));
		shop.priceLabelTile = Label("TilePrice", shop.tilePanel);
		shop.buyButtonTile = Ui("BuyTileButton", shop.tilePanel).AddComponent<Button>();
		shop.statsPanels = new List<GameObject>();
		for (int i = 0; i < 2; i++)
		{
			// The two stats panels sit at x 0 and x 800, matching showedPos and hiddenPos below.
			GameObject go = Ui("StatsPanel" + i, shop.modelPanel, new Vector3(i == 0 ? 0 : 800, 0, 0));
			statsPanel p = go.AddComponent<statsPanel>();
			p.sliderAgility = Ui("Agility", go).AddComponent<Slider>();
			p.sliderPower = Ui("Power", go).AddComponent<Slider>();
			p.sliderSpeed = Ui("Speed", go).AddComponent<Slider>();
			p.sliderWeigth = Ui("Weight", go).AddComponent<Slider>();
			p.priceLabel = Label("Price" + i, go);
			p.buyButton = Ui("BuyButton" + i, go).AddComponent<Button>();
			shop.statsPanels.Add(go);
		}
		shop.hiddenPos = new Vector3(800, 0, 0);
		shop.showedPos = Vector3.zero;
		// Both notices start inactive at y 505.
		shop.noMoneyPanel = Panel("NoMoneyPanel", canvas, new Vector3(0, 505, 0));
		Label("NoMoneyText", shop.noMoneyPanel, "Not enough credits");
		shop.purchasedPanel = Panel("PurchasedPanel", canvas, new Vector3(0, 505, 0));
		Label("PurchasedText", shop.purchasedPanel, "Purchased!");
		shop.myCashLabel = Label("CashLabel", canvas);

		PanelHandler handler = Obj("PanelHandler").AddComponent<PanelHandler>();
		handler.currentPanel = shop.navPanel;
		handler.newPanel = shop.modelPanel;
		// The handler starts on the nav panel with the model panel next, and hides panels by
		// moving them to y −1000.
		handler.hidePos = new Vector3(0, -1000, 0);
		handler.myCamera = cam.transform;
		string[] points = { "navPoint", "modelPoint", "tilesPoint" };
		handler.myCameraPoints = new CameraTravel[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			// The camera points sit at x 0, 30 and 60 and height 5, each pitched 10 degrees and
			// turned 0, 20 and 40 degrees.
			GameObject point = Obj(points[i], null, new Vector3(i * 30, 5, 0));
			point.transform.rotation = Quaternion.Euler(10, i * 20, 0);
			handler.myCameraPoints[i] = point.AddComponent<CameraTravel>();
		}
		shop.myPanelManager = handler;
	}

	public static void Balls()
	{
		// The manager unfreezes time first; the player's Start then sets the difficulty's speed.
		Obj("manager").AddComponent<manager>();
		GameObject player = Obj("player");
		player.AddComponent<SphereCollider>().radius = 1;
		move m = player.AddComponent<move>();
		player.AddComponent<CollisionDetection>();
		GameObject cam = Camera("Camera", Assets.normalTheme);
		// The camera rides as a child of the player, 2 up and 10 behind, and starts its looping
		// music at once.
		cam.transform.parent = player.transform;
		cam.transform.localPosition = new Vector3(0, 2, -10);
		cam.GetComponent<AudioSource>().Play();
		GameObject ballParent = Obj("Balls");
		// The player starts with 3 lifes, and its special prefab is the Spiner ball.
		m.MoveSpeed = 10; m.spinSpeed = 50; m.parent = ballParent; m.special = Assets.spiner; m.lifes = 3;
		m.cam = cam; m.tiltAdd = 1; m.tiltDecay = 0.1f; m.spinEffect = Obj("SpinEffect", player).transform;
		m.warn = Obj("Warn"); m.warn.SetActive(false);
		m.clock = Obj("Clock");
		// Each clock hand gets its own new material, named Hand0 and Hand1.
		for (int i = 0; i < 2; i++) Obj("Hand" + i, m.clock).AddComponent<Renderer>().material = new Material("Hand" + i);
		m.clockAcc = Obj("ClockAcc"); m.clockSpin = Obj("ClockSpin"); m.clockSlow = Obj("ClockSlow");
		// The three clock variants start hidden, like the warning, the toast, the lose label and
		// the under-time button.
		m.clockAcc.SetActive(false); m.clockSpin.SetActive(false); m.clockSlow.SetActive(false);
		m.Panel = Obj("Panel");
		m.LabelToast = NguiLabel("LabelToast"); m.LabelToast.SetActive(false);
		m.LabelLose = NguiLabel("LabelLose"); m.LabelLose.SetActive(false);
		m.LabelLifes = NguiLabel("LabelLifes"); m.LabelCombo = NguiLabel("LabelCombo");
		m.LabelPoints = NguiLabel("LabelPoints"); m.LabelTime = NguiLabel("LabelTime");
		m.UnderTimeButton = Obj("UnderTimeButton"); m.UnderTimeButton.SetActive(false);

		// This object is a child of the player, 5 below it.
		GameObject spawnerObject = Obj("bb", player, new Vector3(0, -5, 0));
		bb b = spawnerObject.AddComponent<bb>();
		// player and TruePlayer both point at the same player transform, and ball instances share
		// the Balls parent with move.
		b.amount = 10; b.parent = ballParent; b.player = player.transform; b.TruePlayer = player.transform; b.waitAmount = 0.5f;
		b.good = Assets.goodBall; b.bad = Assets.badBall; b.slower = Assets.slower; b.spiner = Assets.spiner; b.acc = Assets.acc;
		b.converter = Assets.converter; b.heart = Assets.heart; b.shaker = Assets.shaker;
		// The curve is linear from (0, 0) to (1, 1), the same as the game's hardness curve.
		b.krzywa = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

		GameObject fpsObject = Ui("FPS", null);
		// The FPS object is a root UI object holding both a Text and the fps script.
		fpsObject.AddComponent<Text>();
		fpsObject.AddComponent<fps>();
	}

	static GameObject NguiLabel(string name)
	{
		// These labels are plain objects with a UILabel, and Show lists them by text and color.
		GameObject go = Obj(name);
		go.AddComponent<UILabel>();
		return go;
	}

	public static void Empty()
	{
		// Both the info and scores scenes are only this manager.
		Obj("manager").AddComponent<manager>();
	}
}
