// The game's scenes, built in code as the engine's scene files would hold them.
using UnityEngine;
using UnityEngine.SceneManagement;
using Map;
using tk2dRuntime.TileMap;

/// <summary>
/// Each scene builder starts from Root, which makes sceneRoot with the shared input, camera,
/// scenario and windows. It then adds a tile map, characters and triggers under it.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These must match the names given to SceneManager.Register below; Program lists them in its
	/// usage message.
	/// </summary>
	public static readonly string[] Names = { "side", "top", "battle" };
	/// <summary>
	/// World units per tile, so 5 * Tile is x 80 and Tile is y 16, the row just above the floor.
	/// </summary>
	public const int Tile = 16;

	// # block, H stair, - bar, ^ upper, = bridge, / slope; the bottom row is y 0.
	static readonly string[] sideMap = {
		"########################",
		"#......................#",
		"#......................#",
		"#......................#",
		"#...........======.....#",
		"#......................#",
		"#..------..............#",
		"#......................#",
		"#..H...........^.......#",
		"#..H.......#...^.......#",
		"#..H......##...^...../##",
		"########################",
	};
	static readonly string[] topMap = {
		"####################",
		"#..................#",
		"#..................#",
		"#.....#............#",
		"#.....#............#",
		"#..................#",
		"#..................#",
		"#..........###.....#",
		"#..................#",
		"#..................#",
		"#..................#",
		"####################",
	};

	/// <summary>
	/// Links each name in Names to the method that builds that scene.
	/// </summary>
	public static void Register()
	{
		SceneManager.Register("side", SideScene);
		SceneManager.Register("top", TopScene);
		SceneManager.Register("battle", BattleScene);
	}

	/// <summary>Loads the scene; with an event, adds an autostart trigger for it.</summary>
	public static void Start(string scene, string ev)
	{
		// Registered first, so Load can find the name passed in.
		Register();
		SceneManager.Load(scene);
		if (ev != null) {
			// sceneRoot must exist once Load returns, or Find gives null here. Slashes in the
			// event name become underscores, so the object name has no '/', the separator
			// ScreenText.Path puts between names.
			ScenarioTrigger t = Obj(ev.Replace('/', '_'), GameObject.Find("sceneRoot").transform).AddComponent<ScenarioTrigger>();
			t.eventName = ev;
			t.autoStart = true;
		}
	}

	/// <summary>
	/// Position is local to the parent and z is always 0; Obj("fx", root, 7 * Tile, 5 * Tile) sits
	/// at (112, 80) in sceneRoot.
	/// </summary>
	public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}
	static T Item<T>(Transform parent, string name, float x = 0, float y = 0) where T : Component
	{
		return Obj(name, parent, x, y).AddComponent<T>();
	}
	static GameObject Sprite(string name, Transform parent, float x, float y, string clip)
	{
		GameObject o = Obj(name, parent, x, y);
		o.AddComponent<tk2dSprite>();
		o.AddComponent<tk2dSpriteAnimator>().defaultClipName = clip;
		return o;
	}
	/// <summary>A trigger box a little smaller than a tile; with a Hit that only the player sets off.</summary>
	static void Trigger(GameObject o, bool playerOnly)
	{
		Collider c = o.AddComponent<Collider>();
		c.isTrigger = true;
		c.size = new Vector3(Tile - 2, Tile - 2, 1);
		if (playerOnly) {
			// Reuses a Hit already on the object, so a second call does not add another.
			Hit h = o.GetComponent<Hit>() ?? o.AddComponent<Hit>();
			h.useTag = true;
			// Only objects tagged Player set it off; both map scenes give their player that tag.
			h.hitTag = new[] { "Player" };
		}
	}

	/// <summary>A message window of three lines, 34 half-width characters wide.</summary>
	static BuiMessage Message(Transform u, string name, BuiMessage.PageType type)
	{
		BuiMessage m = Item<BuiMessage>(u, name, -150, -40);
		m.label = Item<BuiItemLabel>(m.transform, "label", 6, -4);
		m.cursor = Item<BuiItemCursor>(m.transform, "cursor", 280, -40);
		m.frame = Item<BuiItemFrame>(m.transform, "frame");
		m.width = 34;
		m.height = 3;
		m.pagetype = type;
		return m;
	}

	/// <summary>sceneRoot with what every scene holds: input, ui camera, scenario creator and the windows.</summary>
	static Transform Root(bool plainStatus = false)
	{
		Transform root = new GameObject("sceneRoot").transform;
		Item<InputManager>(root, "input");
		Item<Camera>(root, "uicam");
		Item<ScenarioCreator>(root, "scenario");
		UIController ui = Item<UIController>(root, "uiController");
		Transform u = ui.transform;

		// Only the scroll window is wired into ui.message; the page window is reached by name,
		// through UIController.Message("page").
		ui.message = Message(u, "message", BuiMessage.PageType.scroll);
		Message(u, "page", BuiMessage.PageType.page);

		ui.select = Item<BuiSelect>(u, "select", 40, 60);
		ui.select.cursor = Item<BuiItemCursor>(ui.select.transform, "cursor", 6, -4);
		ui.select.itemLabel = Item<BuiItemLabel>(ui.select.transform, "label", 42, -4);
		ui.select.frame = Item<BuiItemFrame>(ui.select.transform, "frame");
		ui.select.Fresize = true;
		ui.select.seMove = ui.select.seSelect = ui.select.seCancel = "cursor";

		ui.picture = Item<BuiPicture>(u, "picture");
		ui.picture.mat = new Material();

		ui.dice = Item<BuiDice>(u, "dice", 0, 20);
		ui.dice.diceA = Item<BuiItemSprite>(ui.dice.transform, "diceA", -20, 0);
		ui.dice.diceB = Item<BuiItemSprite>(ui.dice.transform, "diceB", 20, 0);

		ui.dissolve = Item<BuiDissolve>(u, "dissolve");
		ui.dissolve.frame = Item<BuiItemFrame>(ui.dissolve.transform, "frame");

		// Only TopScene asks for the plain status. The other scenes get BuiStatus2 with an extra
		// SpriteRenderer child named damage. Both are named status.
		if (plainStatus) {
			BuiStatus st = Item<BuiStatus>(u, "status", -150, 80);
			st.label = Item<BuiItemLabel>(st.transform, "label", 6, -4);
			st.frame = Item<BuiItemFrame>(st.transform, "frame");
		} else {
			BuiStatus2 st = Item<BuiStatus2>(u, "status", -150, 80);
			st.label = Item<BuiItemLabel>(st.transform, "label", 6, -4);
			st.frame = Item<BuiItemFrame>(st.transform, "frame");
			st.sr = Item<SpriteRenderer>(st.transform, "damage");
		}

		BuiLabel notice = Item<BuiLabel>(u, "notice", 40, 80);
		notice.label = Item<BuiItemLabel>(notice.transform, "label", 6, -4);
		notice.frame = Item<BuiItemFrame>(notice.transform, "frame");
		return root;
	}

	static void TileMap(Transform root, string[] rows, MapProvider.MapType type)
	{
		tk2dTileMap tm = Item<tk2dTileMap>(root, "TileMap");
		tm.data.tileSize = new Vector3(Tile, Tile, 0);
		// These are parallel arrays, indexed by a character's place in "#H-^=/". '#' gives tile 8
		// with intVal 1, 'H' gives tile 16 with 2, and '-', '^', '=', '/' give tiles 3 to 6 with
		// intVals 3 to 6.
		int[] ids = { 8, 16, 3, 4, 5, 6 }, info = { 1, 2, 3, 4, 5, 6 };
		// Seventeen entries, so the highest id used, 16, is a valid index.
		for (int i = 0; i <= 16; i++) tm.data.tileInfo.Add(new TileInfo());
		for (int i = 0; i < ids.Length; i++) tm.data.tileInfo[ids[i]].intVal = info[i];
		// Width comes from the first row, so every row must be at least as long as rows[0].
		tm.Setup(rows[0].Length, rows.Length, 2);
		for (int y = 0; y < rows.Length; y++)
			for (int x = 0; x < rows[0].Length; x++) {
				// Rows are flipped so the last string is y 0. In sideMap the all-'#' last row
				// becomes the floor and the row with '/' becomes y 1. '.' gives k = -1 and leaves
				// the cell unset.
				int k = "#H-^=/".IndexOf(rows[rows.Length - 1 - y][x]);
				if (k >= 0) tm.SetTile(x, y, 0, ids[k]);
			}
		Item<MapProvider>(root, "map").maptype = type;
	}

	static void SideScene()
	{
		Transform root = Root();
		TileMap(root, sideMap, MapProvider.MapType.sideview);

		// The player starts at tile (5, 1), an empty cell just above the floor.
		GameObject p = Sprite("player", root, 5 * Tile, Tile, "hero_R");
		p.tag = "Player";
		p.AddComponent<PlayerController>();
		CharacterSideview cs = p.AddComponent<CharacterSideview>();
		cs.isHorizontalOnly = cs.isBarEnable = cs.isStairEnable = true;
		PlayerBlockBuilder builder = p.AddComponent<PlayerBlockBuilder>();
		Battle.Battle pb = p.AddComponent<Battle.Battle>();
		pb.hp = 10;
		pb.ap = 2;
		Trigger(p, false);
		Sprite("buildmode", p.transform, 0, Tile, "build0").AddComponent<BuildMode>().pc = builder;

		// A prefab, never live or placed; it serves only as the enemy's drop below.
		GameObject coin = GameObject.Prefab("coin");
		coin.AddComponent<tk2dSprite>();
		coin.AddComponent<Battle.Item>().itemMessage = "GetCoin";
		Trigger(coin, true);

		GameObject e = Sprite("enemy", root, 18 * Tile, Tile, "slime_L");
		e.AddComponent<CharAnimation.CharBase>();
		e.AddComponent<CharAnimation.CharDir>().isHorizontalOnly = true;
		e.AddComponent<CharAnimation.CharSide>();
		e.AddComponent<CharAnimation.CharIdle>();
		e.AddComponent<CharAnimation.CharEvent>();
		e.AddComponent<EnemyControllerSideA>().speed = 4;
		e.AddComponent<Battle.Battle>().hp = 2;
		// Nothing in this method adds Battle.Die, so it has to come with one of the components
		// added above; otherwise GetComponent gives null and this line throws.
		e.GetComponent<Battle.Die>().drop = new[] { coin };
		Trigger(e, false);

		GameObject potion = Sprite("potion", root, 2 * Tile, 4 * Tile, "potion");
		potion.AddComponent<Battle.Item>().itemMessage = "GetPotion";
		Trigger(potion, true);

		ScenarioTrigger sign = Sprite("sign", root, 8 * Tile, Tile, "sign").AddComponent<ScenarioTrigger>();
		sign.eventName = "sign";
		sign.enterStart = true;
		sign.gameObject.AddComponent<ScenarioAction>();
		Trigger(sign.gameObject, true);

		Sprite("door", root, 6 * Tile, Tile, "door_close").AddComponent<AnimeTrigger>().enterAnime = "door_open";
		// Find returns the first live, active object named door, which is the one just made, since
		// no other object here has that name.
		Trigger(GameObject.Find("door"), true);

		// An empty, player-only trigger at (112, 80); the bat and light are its children, two
		// tiles above it.
		GameObject fx = Obj("fx", root, 7 * Tile, 5 * Tile);
		fx.AddComponent<FxTrigger>();
		Trigger(fx, true);
		Sprite("bat", fx.transform, 0, 2 * Tile, "bat").AddComponent<BatController>();
		Sprite("light", fx.transform, Tile, 2 * Tile, "light_on").AddComponent<RoomlightController>();

		EventSet es = Item<EventSet>(root, "eventset", 20 * Tile, Tile);
		es.enableKey = "switch";
		Sprite("treasure", es.transform, 0, 0, "treasure");

		GameObject cam = Obj("camera", root, 160, 90);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraController>();
		Sprite("panorama", root, 0, 0, "bg").AddComponent<PanoramaController>().width = 320;
	}

	static void TopScene()
	{
		Transform root = Root(true);
		TileMap(root, topMap, MapProvider.MapType.top4);
		// Tile (3, 3) is topMap row index 8 from the top, an empty cell; the enemy's tile (14, 8)
		// is row index 3, right of the upper '#' column.
		GameObject p = Sprite("player", root, 3 * Tile, 3 * Tile, "hero_D");
		p.tag = "Player";
		p.AddComponent<PlayerController2>();
		p.AddComponent<CharacterTop4>();
		Trigger(p, false);
		Sprite("enemy", root, 14 * Tile, 8 * Tile, "ghost_D").AddComponent<EnemyControllerA>().speed = 4;
		GameObject cam = Obj("camera", root, 160, 90);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraTopSingle>();
	}

	static void BattleScene()
	{
		Transform root = Root();
		Item<Database>(root, "database");
		// Finds the uiController object that Root just made; this scene has no tile map or player.
		Item<MenuBattle>(root, "battle").ui = GameObject.Find("uiController").GetComponent<UIController>();
	}
}
