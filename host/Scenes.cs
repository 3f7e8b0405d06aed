// The Unity player's part: builds each scene's objects in code, as the game's Unity scenes and
// prefabs would hold them (they are not part of the source). Art, clips and effects are blank.
using UnityEngine;

static class Scenes
{
	/// <summary>
	/// CharacterControl's masks select these layers: 1 &lt;&lt; 8 is 256 for walls, and 1 &lt;&lt;
	/// 9 is 512 for content.
	/// </summary>
	const int WallLayer = 8;
	const int ContentLayer = 9;

	/// <summary>
	/// LoadScene looks up the requested scene name here and runs its builder.
	/// </summary>
	public static void Register()
	{
		Player.scenes["Home"] = Home;
		Player.scenes["LevelLoadingScene"] = LevelSelect;
		Player.scenes["GameLoadingScene"] = Game;
	}

	// The GameState object, made once and kept across scenes, with MapMaker's prefabs.
	public static void CreateGameState()
	{
		GameObject go = new GameObject("GameState");
		go.AddComponent<GameState>();
		MapMaker maker = go.AddComponent<MapMaker>();
		maker.tiles = new[] { new Material(), new Material() };
		// Prefabs are left out of Player.roots, so scene loads, which kill only roots, leave them
		// alive for later Instantiate calls.
		maker.tilePrefab = Prefab("Tile");
		maker.tilePrefab.AddComponent<Renderer>();
		maker.borderPrefab = Solid("Border", WallLayer, "Untagged");
		maker.characters = new[] { Hero() };

		GameObject trap = Solid("Trap", ContentLayer, "Trap");
		trap.AddComponent<AudioSource>();
		TrapScript trapScript = trap.AddComponent<TrapScript>();
		trapScript.goEffectPrefab = Prefab("Smoke");
		// The skull symbol is a child of the trap prefab and carries its own Renderer.
		trapScript.goSymbolPrefab = Sprite("Symbol", trap, "skull").gameObject;
		trapScript.goSymbolPrefab.AddComponent<Renderer>();
		maker.traps = new[] { trap };

		GameObject bear = Solid("Bear", WallLayer, "Enemy");
		bear.AddComponent<AudioSource>();
		bear.AddComponent<EnemyScript>().goEffectHit = Prefab("Hit");
		// Clip stores a trigger, a message name and a delay on a fresh Animator: here Dead,
		// OnAnimationDeadComplete and 1 second.
		Clip(bear, "Dead", "OnAnimationDeadComplete", 1);
		GameObject attack = Solid("Attack", ContentLayer, "EnemyAttack");
		// The attack object is a child one unit ahead on the bear's local z, so each bear clone
		// carries its own.
		attack.transform.SetParent(bear.transform);
		attack.transform.localPosition = new Vector3(0, 0, 1);
		maker.enemys = new[] { bear };

		maker.obstacles = new[] { Solid("Rock", WallLayer, "Obstacle") };
		GameObject treasure = Solid("Treasure", ContentLayer, "Treasure");
		// TreasureScript and the Win clip sit on the chest_002 child, not on the tagged Treasure
		// object that has the collider.
		GameObject chest = Make("chest_002", treasure);
		chest.AddComponent<TreasureScript>();
		Clip(chest, "Win", "OnCollectedChest", 1);
		maker.treasures = new[] { treasure };
		// Both items share the Arrow tag and the content layer; only their names differ.
		maker.arrows = new[] { Item("ArrowItem"), Item("StarItem") };

		// Added to Player.kept, so LoadScene never kills it.
		Object.DontDestroyOnLoad(go);
		// Wake comes last so Awake, including GameState's loading of MapData, runs once every
		// component and field is set.
		go.Wake();
	}

	static GameObject Hero()
	{
		GameObject hero = Prefab("Hero");
		hero.tag = "Character";
		hero.AddComponent<Animator>();
		hero.AddComponent<AudioSource>();
		CharacterControl control = hero.AddComponent<CharacterControl>();
		control.checkLayermaskWall = 1 << WallLayer;
		control.checkLayermaskContent = 1 << ContentLayer;
		control.arrows = 0;
		// One Effect prefab serves as the win, attack and item effect.
		control.goWinEffect = control.goAttackEffect = control.goGetItemEffect = Prefab("Effect");
		control.soundDeads = new AudioClip[1];
		hero.AddComponent<CharacterAnimator>().animationNames = new[] { "Idle" };
		hero.AddComponent<ControlHandler>();
		// Hero_Model sits two levels down, under Statue, with its own Animator.
		Make("Hero_Model", Make("Statue", hero)).AddComponent<Animator>();
		// Five probe children sit one unit left, right, ahead, behind and below the hero's origin.
		Make("LeftCheck", hero).transform.localPosition = new Vector3(-1, 0, 0);
		Make("RightCheck", hero).transform.localPosition = new Vector3(1, 0, 0);
		Make("FrontCheck", hero).transform.localPosition = new Vector3(0, 0, 1);
		Make("BackCheck", hero).transform.localPosition = new Vector3(0, 0, -1);
		Make("CenterCheck", hero).transform.localPosition = new Vector3(0, -1, 0);
		foreach (string way in new[] { "Up", "Down", "Left", "Right" })
			Sprite("AlignArrow" + way, hero, "arrow");
		return hero;
	}

	static GameObject Item(string name)
	{
		// Items are content-layer solids tagged Arrow whose Collect trigger carries
		// OnCollectedItem with a 0.5 second delay.
		GameObject item = Solid(name, ContentLayer, "Arrow");
		item.AddComponent<ItemScript>();
		Clip(item, "Collect", "OnCollectedItem", 0.5f);
		return item;
	}

	static void Home()
	{
		HomeScript home = Make("Home").AddComponent<HomeScript>();
		// Only buttons given a callback run game code on click; btnStart calls
		// HomeScript.OnClickStart.
		Button("btnStart", null, home.OnClickStart);
	}

	static void LevelSelect()
	{
		LevelManageScript manager = Make("LevelManager").AddComponent<LevelManageScript>();
		manager.gridWorldHolder = Make("WorldGrid");
		manager.gridWorldHolder.AddComponent<UIGrid>();
		manager.subLevelHolder = Make("SubLevelHolder");
		manager.worldsName = new[] { "world1", "world2" };

		manager.itemWorldPrefab = Prefab("WorldItem");
		manager.itemWorldPrefab.AddComponent<ItemWorldScript>();
		manager.itemWorldPrefab.AddComponent<UIButton>();
		// The world item prefab's sprite child is named Sprite and starts with an empty sprite
		// name.
		Sprite("Sprite", manager.itemWorldPrefab, "");

		manager.gridSubLevelLauncher = Prefab("SubLevelGrid");
		GameObject scrollView = Make("ScrollView", manager.gridSubLevelLauncher);
		scrollView.AddComponent<UIScrollView>();
		// The sub-level grid prefab holds ScrollView, then Grid, as nested children.
		Make("Grid", scrollView).AddComponent<UIGrid>();

		manager.itemSubLevelPrefab = Prefab("LevelItem");
		manager.itemSubLevelPrefab.AddComponent<UIButton>();
		manager.itemSubLevelPrefab.AddComponent<ItemSubLevelScript>();
		// lbLevel, spLock and spStar1 to spStar3 are the child names ItemSubLevelScript looks up,
		// so renaming them breaks that script.
		Label("lbLevel", manager.itemSubLevelPrefab, "");
		Sprite("spLock", manager.itemSubLevelPrefab, "lock");
		for (int i = 1; i <= 3; i++)
			Sprite("spStar" + i, manager.itemSubLevelPrefab, "star");

		// Reads the first theme's name, so MapData.Theme must already hold at least one theme,
		// loaded by GameState's Awake.
		Label("lbWorldName", null, MapData.Theme[0].name);
		Button("btnHome", null, manager.OnClickHome);
	}

	static void Game()
	{
		GameObject level = Make("GameLevel");
		level.AddComponent<AudioSource>();
		level.AddComponent<InitializeGame>();
		Make("BoardHolder");
		GameObject cameraAxis = Make("CameraAxis");
		// Parent yaw 315 and child tilt 30 compose, in Y-X-Z order, to world Euler(30, 315, 0),
		// which look prints as turned 30,315,0.
		cameraAxis.transform.localRotation = Quaternion.Euler(0, 315, 0);
		GameObject mainCamera = Make("MainCamera", cameraAxis);
		mainCamera.tag = "MainCamera";
		mainCamera.transform.localRotation = Quaternion.Euler(30, 0, 0);
		mainCamera.AddComponent<Camera>();
		Sprite("CameraCover", mainCamera, "cover").gameObject.AddComponent<Renderer>();

		GameObject hub = Make("HubManager");
		HUBManager hubManager = hub.AddComponent<HUBManager>();
		hubManager.timeCounter = hub.AddComponent<TimeCounter>();
		// btnPause is built without a callback; HUBManager is given its object instead.
		hubManager.goBtnPause = Button("btnPause", null).gameObject;
		GameObject dpad = Sprite("spDpadPad", null, "dpad").gameObject;
		foreach (string way in new[] { "Up", "Down", "Left", "Right" })
			Button("btnDpad" + way, dpad);
		GameObject cameraControl = Make("CameraControl");
		// The camera rotate buttons carry PressedButton, not UIButton, so they answer press and
		// release rather than click.
		Make("btnCameraRotateLeft", cameraControl).AddComponent<PressedButton>();
		Make("btnCameraRotateRight", cameraControl).AddComponent<PressedButton>();
		Button("btnCameraReset", cameraControl);
		hubManager.goHubArrow = Make("HubArrow");
		hubManager.lbArrow = Label("lbArrow", hubManager.goHubArrow, "Arrow = 0");
		hubManager.lbStatus = Label("lbStatus", null, "");
		hubManager.lbCountDown = Label("lbCountDown", null, "");

		GameObject menu = Make("PopupMenu");
		hubManager.popupMenu = menu.AddComponent<PopupMenu>();
		// The game scene holds two btnHome objects, one under PopupMenu and one under PopupResult.
		Button("btnHome", menu);
		Button("btnResume", menu);

		GameObject result = Make("PopupResult");
		PopupResult popupResult = hubManager.popupResult = result.AddComponent<PopupResult>();
		popupResult.goBtnHome = Button("btnHome", result).gameObject;
		popupResult.goBtnNext = Button("btnNext", result).gameObject;
		Button("btnReplay", result);
		Button("btnLevel", result);
		Label("lbResult", result, "");
		popupResult.goSequentStar = Sprite("spStars", result, "stars").gameObject;
		popupResult.goStar1 = Sprite("spStar1", result, "star").gameObject;
		popupResult.goStar2 = Sprite("spStar2", result, "star").gameObject;
		popupResult.goStar3 = Sprite("spStar3", result, "star").gameObject;

		GameObject hint = Make("PopupHint");
		hubManager.popupHint = hint.AddComponent<PopupHint>();
		Label("lbHint", hint, "");
		Button("btnOk", hint);
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform);
		return go;
	}

	// Not in the scene: never found, updated or awoken; Instantiate makes its copies.
	static GameObject Prefab(string name)
	{
		GameObject go = Make(name);
		Player.roots.Remove(go);
		return go;
	}

	static GameObject Solid(string name, int layer, string tag)
	{
		GameObject go = Prefab(name);
		go.layer = layer;
		go.tag = tag;
		go.AddComponent<Collider>();
		return go;
	}

	static void Clip(GameObject go, string trigger, string message, float seconds)
	{
		Animator animator = go.AddComponent<Animator>();
		animator.eventTrigger = trigger;
		animator.eventMessage = message;
		animator.eventDelay = seconds;
	}

	static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent, string sprite)
	{
		UISprite widget = Make(name, parent).AddComponent<UISprite>();
		widget.spriteName = sprite;
		return widget;
	}

	/// <summary>
	/// The callback, when given, goes into the button's onClick list, which UIButton runs on an
	/// OnClick message.
	/// </summary>
	static UIButton Button(string name, GameObject parent, EventDelegate.Callback click = null)
	{
		UIButton button = Make(name, parent).AddComponent<UIButton>();
		if (click != null)
			EventDelegate.Add(button.onClick, click);
		return button;
	}
}
