/*
 * Builds each scene's objects in code and hands Host one builder per scene name; Program.Start
 * calls Register and then loads Logo, the first scene. Each builder calls the helpers below.
 * Children take their parent's layer when they are made, so whatever is built under UIRoot sits on
 * UILayer, and the cameras in Game separate the HUD from the track by culling mask. A builder
 * wires each object to the script fields that will use it, so a parent must exist before its
 * children are made. UILayer is the only value the builders share.
 */
using UnityEngine;

/// <summary>
/// The engine's part of the game's scenes: a builder per scene makes just the objects, tags,
/// prefabs and placeholder clips that the scripts look up or are wired to. Art is blank cubes and
/// the clips are silent.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Bit 1 &lt;&lt; 5 = 32 in a culling mask; Make copies it to every child made under UIRoot.
	/// </summary>
	const int UILayer = 5;

	public static void Register()
	{
		Host.Register("Logo", Logo);
		Host.Register("Intro", () => Make("LogoManager").AddComponent<LogoManager>());
		Host.Register("Load", Load);
		Host.Register("Menu", Menu);
		Host.Register("Game", Game);
		Host.Register("LeaderBoard", LeaderBoard);
		Host.Register("Credits", () => Make("CreditsManager").AddComponent<CreditsManager>());
	}

	/// <summary>
	/// The layer is copied only when the child is made, so grandchildren also get UILayer because
	/// their parent's layer is already set; changing a parent's layer afterwards does not reach
	/// existing children.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		return go;
	}

	static GameObject UIRoot()
	{
		GameObject root = Make("UIRoot");
		root.layer = UILayer;
		return root;
	}

	/// <summary>
	/// The tag stays "Untagged"; localPosition is relative to the parent, or world space when the
	/// parent is null.
	/// </summary>
	static GameObject Make(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = Make(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>
	/// Uses the BoxCollider that CreatePrimitive adds. Physics only signals pairs where at least
	/// one collider is a trigger, so the non-trigger ship and bullet meet the trigger blocks and
	/// coin but never each other.
	/// </summary>
	static GameObject Cube(string name, Vector3 position, Vector3 scale, bool isTrigger)
	{
		GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
		go.name = name;
		go.transform.position = position;
		go.transform.localScale = scale;
		go.GetComponent<BoxCollider>().isTrigger = isTrigger;
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text, Vector3 localPosition)
	{
		UILabel label = Make(name, parent, localPosition).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static AudioClip Clip(string name, float seconds)
	{
		// Mono at 44100 Hz, and AudioClip.Create divides samples by frequency, so the length comes
		// back as asked: 0.5 s gives 22050 samples and 0.5 s; 0.2 s gives 8820 samples and 0.2 s.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	static GameButton Button(string name, GameObject parent, GameButton.ButtonType type)
	{
		// The added BoxCollider keeps its default unit box at the button's origin, and the button
		// takes its parent's layer.
		GameButton button = Make(name, parent).AddComponent<GameButton>();
		button.bType = type;
		button.gameObject.AddComponent<BoxCollider>();
		return button;
	}

	/// <summary>
	/// A prefab that removes itself after aliveTime; it keeps its renderer and collider on.
	/// </summary>
	static GameObject Timed(GameObject go, float aliveTime)
	{
		Host.Prefab(go);
		DestroyAfterSeconds timer = go.AddComponent<DestroyAfterSeconds>();
		timer.aliveTime = aliveTime;
		timer.disableRenderer = false;
		timer.disableCollider = false;
		return go;
	}

	static void Logo()
	{
		GameManager gm = Make("GameManager").AddComponent<GameManager>();
		gm.logoMusic = Clip("LogoMusic", 8f);
		gm.gameMusic = Clip("GameMusic", 90f);
		gm.introMusic = Clip("IntroMusic", 60f);
		gm.menuMusic = Clip("MenuMusic", 60f);
		gm.countSound = Clip("CountSound", 0.5f);
		gm.shipFireSound = Clip("ShipFireSound", 0.2f);
		gm.extraLifeSound = Clip("ExtraLifeSound", 0.5f);
		gm.shieldSound = Clip("ShieldSound", 0.5f);
		gm.shieldDownSound = Clip("ShieldDownSound", 0.5f);
		gm.bombSound = Clip("BombSound", 0.8f);
		gm.maxPointsSound = Clip("MaxPointsSound", 0.5f);
		gm.highScoreSound = Clip("HighScoreSound", 1f);
		gm.blockDeathSound = Clip("BlockDeathSound", 0.3f);
		gm.buttonSound = Clip("ButtonSound", 0.2f);
		gm.toggleSound = Clip("ToggleSound", 0.2f);
		gm.audioFadeVolumeMinClip = new AnimationClip { name = "AudioFadeVolumeMin" };
		// wide and deep enough to reach every lane of the rows on screen
		GameObject bigBomb = Timed(Cube("BigBomb", Vector3.zero, new Vector3(16, 4, 64), true), 0.2f);
		bigBomb.tag = "BigBomb";
		gm.bigBombPrefab = bigBomb;
		gm.pointsPrefab = Host.Prefab(Make("Points"));
		gm.pointsPrefab.AddComponent<UILabel>();
		Make("LogoScreens").AddComponent<LogoScreens>();
		Make("AdManager").AddComponent<AdManager>();
	}

	static void Load()
	{
		GameObject root = UIRoot();
		SceneLoader loader = Make("SceneLoader").AddComponent<SceneLoader>();
		loader.progressBar = Make("ProgressBar", root).AddComponent<UISlider>();
		loader.progressBarPercent = Label("ProgressPercent", root, "0 %", Vector3.zero);
		loader.playButton = Make("PlayButton", root);
		loader.playButton.AddComponent<BoxCollider>();
		// Alpha 0 makes the Load cover start transparent.
		Make("CoverScreen", root, "CoverScreen").AddComponent<UIWidget>().alpha = 0f;
	}

	static void Menu()
	{
		Make("MenuManager").AddComponent<MenuManager>();
		// This cover has no UIRoot and keeps UIWidget's default white colour, so it starts opaque
		// at alpha 1, unlike Load's.
		Make("CoverScreen", null, "CoverScreen").AddComponent<UIWidget>();
		Make("C_HUDStore").AddComponent<C_HUDStore>();
		Make("C_HUDWWW").AddComponent<C_HUDWWW>();
	}

	static void LeaderBoard()
	{
		GameObject root = UIRoot();
		LeaderBoard board = Make("LeaderBoard").AddComponent<LeaderBoard>();
		board.txtSTitle = Label("Title", root, "High Scores", new Vector3(0, 250, 0)).gameObject;
		board.txtSNames = new UILabel[5];
		board.txtSScores = new UILabel[5];
		// Row i puts its name at x -100 and its score at x 100, at y 150, 100, 50, 0 and -50; both
		// arrays are matched by index.
		for (int i = 0; i < 5; i++)
		{
			board.txtSNames[i] = Label("Name" + (i + 1), root, "", new Vector3(-100, 150 - 50 * i, 0));
			board.txtSScores[i] = Label("Score" + (i + 1), root, "", new Vector3(100, 150 - 50 * i, 0));
		}
		Button("ResetButton", root, GameButton.ButtonType.SCORESRESET);
		Button("MenuButton", root, GameButton.ButtonType.MENU);
	}

	static void Game()
	{
		Camera main = Make("MainCamera", null, "MainCamera").AddComponent<Camera>();
		// Mask 1 is layer 0 only, so nothing on UILayer shows in this camera.
		main.cullingMask = 1;
		main.transform.position = new Vector3(0, 5, -6);
		// the HUD lies far behind the track, so its button colliders never meet the game's
		GameObject root = UIRoot();
		root.transform.position = new Vector3(0, 0, -1000);
		Camera gui = Make("GUICamera", root, "GUICamera").AddComponent<Camera>();
		// The mask is 32, so NGUITools.FindCameraForLayer(5) returns this camera and never the
		// main one. Size 320 gives a view of y from -320 to 320 and x within about ±568.9 at
		// aspect 16/9.
		gui.cullingMask = 1 << UILayer;
		gui.orthographicSize = 320;
		Make("GUIParent", root, "GUIParent");
		BuildHud(root);
		BuildShip();
		BuildTrack();

		Cube("Coin", new Vector3(0, 0.55f, 5), new Vector3(0.6f, 0.6f, 0.1f), true).AddComponent<Coin>();
		GUIText fps = Make("FPSDisplay", root).AddComponent<GUIText>();
		fps.gameObject.AddComponent<FPSDisplay>();
	}

	static void BuildHud(GameObject root)
	{
		GUIManager gui = Make("GUIManager", root, "GUIManager").AddComponent<GUIManager>();
		gui.txtScore = Label("Score", root, "0", new Vector3(0, 300, 0));
		gui.txtDistance = Label("Distance", root, "0", new Vector3(300, 300, 0));
		gui.txtCargo = Label("Cargo", root, "0", new Vector3(300, 250, 0));
		gui.txtCargoMax = Label("CargoMax", root, "0", new Vector3(350, 250, 0));
		gui.txtLevel = Label("Level", root, "0", new Vector3(300, 200, 0));
		gui.txtLives = Label("LivesCount", root, "0", new Vector3(-300, 250, 0));
		gui.txtTimes = Label("Time", root, "00:00", new Vector3(300, 150, 0));
		gui.txtCoins = Label("Coins", root, "0", new Vector3(300, 100, 0));
		gui.txtGameMessage = Label("GameMessage", root, "", new Vector3(0, 500, -1)).gameObject;
		gui.lives = new GameObject[3];
		gui.shields = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Icons step 40 along x: -300, -260 and -220.
			gui.lives[i] = Make("Life" + (i + 1), root, new Vector3(-300 + 40 * i, 300, 0));
			gui.lives[i].AddComponent<UIWidget>();
			gui.shields[i] = Make("ShieldIcon" + (i + 1), root, new Vector3(-300 + 40 * i, 200, 0));
			gui.shields[i].AddComponent<UIWidget>();
		}

		// the popup panel slides; its buttons' colliders are the ones GUIManager turns off meanwhile
		gui.popupButton = Make("Popup", root, new Vector3(-750, 100, -1));
		// The popup starts at x -750, beyond the view's half-width of 568.9, so it is off-screen
		// on the left. The tween stays disabled because its Update would otherwise lerp between
		// from and to, both zero, pulling the popup to the root's origin and sending
		// OnPopupComplete. TweenPosition.Begin later reuses this component through GetComponent
		// and never resets eventReceiver or callWhenFinished, so the callback stays wired.
		TweenPosition slide = gui.popupButton.AddComponent<TweenPosition>();
		slide.enabled = false;
		slide.eventReceiver = gui.gameObject;
		slide.callWhenFinished = "OnPopupComplete";
		gui.popupArrow = Make("Arrow", Button("PopupButton", gui.popupButton, GameButton.ButtonType.POPUPMENU).gameObject).transform;
		// Turns the arrow 90 degrees about z.
		gui.popupArrow.localEulerAngles = new Vector3(0, 0, 90);
		gui.resetButton = Button("RestartButton", gui.popupButton, GameButton.ButtonType.RESTART).gameObject;
		Button("MenuButton", gui.popupButton, GameButton.ButtonType.MENU);
		Button("ScoresButton", gui.popupButton, GameButton.ButtonType.SCORES);
		Button("AudioButton", gui.popupButton, GameButton.ButtonType.AUDIOTOGGLE);
		gui.pauseButton = Button("PauseButton", root, GameButton.ButtonType.PAUSE).gameObject;
		// Like GameMessage (y 500) and NameInput (y 550), this sits above the view's top edge at y
		// 320.
		Make("PauseMessage", root, "PauseMessage").AddComponent<UILabel>().transform.localPosition = new Vector3(0, 500, -1);

		// It has no parent, so it stays on layer 0 and out of the GUI camera's mask.
		GameControl control = Make("GameControl").AddComponent<GameControl>();
		control.countDown = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// countDown[i] reads i + 1, so countDown[0] shows "1" and countDown[2] shows "3".
			control.countDown[i] = Label("Count" + (i + 1), root, (i + 1).ToString(), Vector3.zero).gameObject;
		}
		control.pointsTitle = Label("PointsTitle", root, "Points", new Vector3(0, 330, 0)).gameObject;
		control.pointsTitle.SetActive(false);
		// Both fields refer to the same object, so deactivating it here also hides the HUD score
		// label.
		control.points = gui.txtScore.gameObject;
		control.points.SetActive(false);

		HighScore highScore = Make("HighScore").AddComponent<HighScore>();
		highScore.input = Make("NameInput", root, new Vector3(-200, 550, -10)).AddComponent<UIInput>();
	}

	static void BuildShip()
	{
		GameObject ship = Cube("Ship", new Vector3(0, 0.55f, 0), Vector3.one, false);
		ship.tag = "Player";
		Transform spawn = Make("SpawnPoint").transform;
		// SpawnPoint is a separate object, so it keeps the start position (0, 0.55, 0) while the
		// ship moves.
		spawn.position = ship.transform.position;
		// Parented to the ship, it stays 4 units behind the ship wherever it goes.
		Make("LevelManager", ship, "LevelManager").transform.localPosition = new Vector3(0, 0, -4);

		Animation roll = ship.AddComponent<Animation>();
		GridMove move = ship.AddComponent<GridMove>();
		// Animation.isPlaying counts length / speed, so each roll plays for 0.5 s at speed 1.
		move.moveLeftClip = new AnimationClip { name = "ShipRollLeft", length = 0.5f };
		move.moveRightClip = new AnimationClip { name = "ShipRollRight", length = 0.5f };
		roll.AddClip(move.moveLeftClip, "ShipRollLeft");
		roll.AddClip(move.moveRightClip, "ShipRollRight");

		Ship control = ship.AddComponent<Ship>();
		control.spawnPosition = spawn;
		control.mRenderer = ship.GetComponent<MeshRenderer>();
		control.deathPrefab = Timed(Make("ShipExplosion"), 1.5f);
		control.deathSound = Clip("ShipDeathSound", 1f);
		control.gameOverSound = Clip("GameOverSound", 2f);
		control.leftFlames = Make("LeftFlames", ship, new Vector3(-0.3f, 0, -0.6f));
		control.rightFlames = Make("RightFlames", ship, new Vector3(0.3f, 0, -0.6f));
		control.shieldGOOn = Make("ShieldOn", ship, "PlayerShield");
		// At ship scale 1 the box is 1.4 per side, 0.2 beyond the ship's unit box on every side.
		// It is not a trigger, so the ship and its shield never signal each other.
		control.shieldGOOn.AddComponent<BoxCollider>().size = new Vector3(1.4f, 1.4f, 1.4f);
		control.shieldGOOff = Make("ShieldOff", ship);

		Weapon weapon = ship.AddComponent<Weapon>();
		weapon.fireSpawnMid = Make("FireSpawn", ship, new Vector3(0, 0, 1)).transform;
		weapon.muzSpawnMid = Make("MuzzleSpawn", ship, new Vector3(0, 0, 0.8f)).transform;
		weapon.muzzleFlash = Host.Prefab(Make("MuzzleFlash"));
		GameObject bullet = Timed(Cube("Bullet", Vector3.zero, new Vector3(0.2f, 0.2f, 0.5f), false), 1f);
		bullet.tag = "Bullet";
		// AddForce adds force × 0.02 / 0.2, that is force × 0.1, to the velocity: a forward force
		// of 100 gives 10 units per second, with no gravity.
		bullet.AddComponent<Rigidbody>().mass = 0.2f;
		weapon.bullet = bullet;
	}

	static GameObject BlockPrefab(string name, int pointWorth, GameObject explosion)
	{
		GameObject go = Host.Prefab(Cube(name, Vector3.zero, Vector3.one, true));
		Block block = go.AddComponent<Block>();
		block.pointWorth = pointWorth;
		block.exploPrefab = explosion;
		block.shieldSound = Clip("ShieldPickupSound", 0.5f);
		block.lifeSound = Clip("LifePickupSound", 0.5f);
		block.bombSound = Clip("BombDeathSound", 0.8f);
		// One unit above the block and inactive, the label shows the block's worth, so a pickup's
		// label reads "0".
		block.pointObj = Label("PointsLabel", go, pointWorth.ToString(), Vector3.up).gameObject;
		block.pointObj.SetActive(false);
		// SplitMeshIntoTriangles makes one piece per triangle; a mesh of 36 indices, such as
		// Mesh.Cube, gives 12 pieces.
		go.AddComponent<SplitMeshIntoTriangles>();
		return go;
	}

	/// <summary>
	/// Four floors, 8 units apart, each with a row of blocks; together they fill the 32 units ahead.
	/// </summary>
	static void BuildTrack()
	{
		GameObject explosion = Timed(Make("BlockExplosion"), 1f);
		// All seven prefabs share one explosion prefab.
		GameObject[] blocks = { BlockPrefab("Block0", 100, explosion), BlockPrefab("Block1", 250, explosion),
			BlockPrefab("Block2", 500, explosion), BlockPrefab("Block3", 1000, explosion) };
		GameObject[] pickups = { BlockPrefab("Life", 0, explosion), BlockPrefab("Bomb", 0, explosion),
			BlockPrefab("Lightning", 0, explosion) };
		GameObject level = Make("Level");
		for (int i = 1; i <= 4; i++)
		{
			// Floors sit at z 8, 16, 24 and 32 under Level. Every floor holds the same two arrays,
			// so changing an array's contents changes what all four floors use.
			BlockManager floor = Make("Floor" + i, level, new Vector3(0, 0, 8 * i)).AddComponent<BlockManager>();
			floor.blockPrefabs = blocks;
			floor.pickupPrefabs = pickups;
		}
	}
}
