/*
 * Drives the top-down and side-view scenes by pressing keys and running time, then checks
 * positions, animation clips, tiles, the camera, events, damage, the menu and input state. Tile
 * turns tile coordinates into world positions at 16 units a tile. Walk presses keys and then runs
 * 0.4 seconds. Put moves an object straight to a position, or through PositionSetup at a temporary
 * spot when the object has a Controller. Each test loads its scene before anything else.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MapTests
{
	/// <summary>
	/// Tile(3, 1) gives (48, 16, 0), with tile (0, 0) at the world origin.
	/// </summary>
	static Vector3 Tile(int x, int y) { return new Vector3(x * 16, y * 16, 0); }
	/// <summary>
	/// All the keys are pressed together, then 0.4 seconds run before the test reads the result.
	/// </summary>
	static void Walk(params string[] keys) { Play.Press(keys); Host.Run(0.4f); }
	/// <summary>Places an object; a walker through its own PositionSetup, as @move does.</summary>
	static void Put(string name, Vector3 p)
	{
		GameObject o = GameObject.Find(name);
		Transform spot = new GameObject("spot").transform;
		spot.position = p;
		if (o.GetComponent<Controller>()) o.GetComponent<Controller>().PositionSetup(spot);
		else o.transform.position = p;
		// The spot exists only for the PositionSetup call and is destroyed straight after.
		Object.Destroy(spot.gameObject);
	}

	[Fact]
	public void TopDownPlayerWalksUntilABlockAndTheEnemyWanders()
	{
		Play.Scene("top");
		Vector3 enemy = Play.Pos("enemy");
		Walk("Left");
		Walk("Left");
		Walk("Left");
		// After three Lefts the player stands at tile (1, 3) with clip hero_L.
		Assert.Equal(Tile(1, 3), Play.Pos("player"));
		Assert.Equal("hero_L", Play.Clip("player"));
		// Up with Dash moves one tile, to (1, 4); by now the enemy must have left where it began.
		Walk("Up", "Dash");
		Assert.Equal(Tile(1, 4), Play.Pos("player"));
		Assert.NotEqual(enemy, Play.Pos("enemy"));
	}

	[Fact]
	public void SideViewPlayerWalksJumpsAndClimbsAndTheEnemyTurnsAtWalls()
	{
		Play.Scene("side");
		Walk("Left");
		Walk("Left");
		Assert.Equal(Tile(3, 1), Play.Pos("player"));
		Walk("Up");
		Walk("Up");
		Assert.Equal(Tile(3, 3), Play.Pos("player"));
		Assert.Equal("hero_U", Play.Clip("player"));
		Put("player", Tile(5, 1));
		// Up and Right together from (5, 1) must peak at y 32, two tiles up, within 30 frames, and
		// end on (6, 1).
		Play.Press("Up", "Right");
		float top = 0;
		for (int i = 0; i < 30; i++) { Host.Frame(); top = Mathf.Max(top, Play.Pos("player").y); }
		Assert.Equal(32f, top);
		Assert.Equal(Tile(6, 1), Play.Pos("player"));
		bool turned = false;
		float x = Play.Pos("enemy").x;
		// Watches up to 300 frames for the enemy's x to grow between two frames, which counts as
		// turning back at a wall.
		for (int i = 0; i < 300 && !turned; i++) {
			Host.Frame();
			turned = Play.Pos("enemy").x > x;
			x = Play.Pos("enemy").x;
		}
		Assert.True(turned);
	}

	[Fact]
	public void SideViewTerrainChangesWhatInputDoes()
	{
		Play.Scene("side");
		Put("player", Tile(4, 5));
		// At (4, 5), a floor tile that isn't jumpable, Up leaves the player in place while Right
		// moves one tile.
		Walk("Up");
		Assert.Equal(Tile(4, 5), Play.Pos("player"));
		Walk("Right");
		Assert.Equal(Tile(5, 5), Play.Pos("player"));
		Put("player", Tile(15, 1));
		Host.Run(0.2f);
		// From (15, 1), 0.2 seconds must lift the player to y 32 or more, and the tile above is of
		// type upper.
		Assert.True(Play.Pos("player").y >= 32);
		Put("player", Tile(19, 8));
		Host.Run(1.5f);
		// Starting high at (19, 8), the player must be on (19, 1) after 1.5 seconds.
		Assert.Equal(Tile(19, 1), Play.Pos("player"));
		string log = Play.Log(() => {
			// The scene is reloaded with stairs turned off for the player; standing at (3, 1) must
			// then log no exception.
			Play.Scene("side", null, () => Play.Find<CharacterSideview>("player").isStairEnable = false);
			Put("player", Tile(3, 1));
			Host.Run(0.2f);
		});
		Assert.DoesNotContain("Exception", log);
	}

	[Fact]
	public void SideViewMovesFallBackWhenBlocked()
	{
		Play.Scene("side");
		Map.MapProvider map = Play.Find<Map.MapProvider>("map");
		// Movable returns the direction actually taken. Right at (9, 1) becomes UpRight and
		// DownRight at (9, 2) becomes Down. At (12, 1), UpLeft becomes Up while Left stays Left.
		Assert.Equal(Dir8.UpRight, map.Movable(Dir8.Right, Tile(9, 1)));
		Assert.Equal(Dir8.Down, map.Movable(Dir8.DownRight, Tile(9, 2)));
		Assert.Equal(Dir8.Up, map.Movable(Dir8.UpLeft, Tile(12, 1)));
		Assert.Equal(Dir8.Left, map.Movable(Dir8.Left, Tile(12, 1)));
		Assert.True(map.IsFloor(Tile(4, 5)));
		Assert.False(map.IsJumpable(Tile(4, 5)));
		Assert.Equal(Map.MapProvider.MapTileType.upper, map.GetTileType(Tile(15, 2)));
	}

	[Fact]
	public void BuilderBuildsAndBreaksBlocksBesideThePlayer()
	{
		Play.Scene("side");
		tk2dTileMap tm = Play.Find<tk2dTileMap>("TileMap");
		// Key 2 then C puts tile 8 at (6, 1) on layer 1, and key 3 then X puts tile 16 at (5, 2).
		// Key 1 then C sets (6, 1) back to -1, the empty tile.
		Play.Press("2");
		Walk("C");
		Assert.Equal(8, tm.GetTileIdAtPosition(Tile(6, 1), 1));
		Assert.Equal("build1", Play.Clip("buildmode"));
		Play.Press("3");
		Walk("X");
		Assert.Equal(16, tm.GetTileIdAtPosition(Tile(5, 2), 1));
		Play.Press("1");
		Walk("C");
		Assert.Equal(-1, tm.GetTileIdAtPosition(Tile(6, 1), 1));
	}

	[Fact]
	public void CameraFollowsThePlayerInsideTheMapAndThePanoramaScrolls()
	{
		Play.Scene("side");
		// The camera starts at (156, 86). Its x is 176 with the player at (13, 1) but only 212
		// with the player at (22, 1), far short of following all the way, which keeps the view
		// inside the map.
		Assert.Equal(new Vector3(156, 86, 0), Play.Pos("camera"));
		Put("player", Tile(13, 1));
		Host.Run(0.1f);
		Assert.Equal(176f, Play.Pos("camera").x);
		Assert.Equal(10f, Play.Pos("panorama").x);
		Put("player", Tile(22, 1));
		Host.Run(0.1f);
		Assert.Equal(212f, Play.Pos("camera").x);
	}

	[Fact]
	public void TriggersStartEventsAnimationsAndEffects()
	{
		Play.Scene("side");
		// Three steps right set the door's clip to door_open and then clear, and bring up a
		// message ending in ある。, which Fire1 closes.
		Walk("Right");
		Assert.Equal("door_open", Play.Clip("door"));
		Walk("Right");
		Assert.Equal("clear", Play.Clip("door"));
		Walk("Right");
		Assert.True(Play.Until(() => Play.Text("message/label").EndsWith("ある。\n")));
		Play.Press("Fire1");
		Assert.True(Play.Until(() => !GameState.isScenarioRunning));
		Host.Run(0.2f);
		// 0.2 seconds after the scenario ends, the message label is fully transparent.
		Assert.Equal(0f, Play.Ui.message.label.GetComponent<tk2dTextMesh>().color.a);
		Vector3 bat = Play.Pos("bat");
		// Standing where fx is for 0.5 seconds must move the bat and start the light animator.
		Put("player", Play.Pos("fx"));
		Host.Run(0.5f);
		Assert.NotEqual(bat, Play.Pos("bat"));
		Assert.True(Play.Find<tk2dSpriteAnimator>("light").Playing);
		Assert.Null(GameObject.Find("treasure"));
		// treasure is absent until the switch key is set to "t", and present one frame later.
		GameState.Instance.SetKey("switch", "t");
		Host.Frame();
		Assert.NotNull(GameObject.Find("treasure"));
	}

	[Fact]
	public void EnemyHitsThePlayerLosesHpDropsAndDies()
	{
		Play.Scene("side");
		Battle.Battle enemy = Play.Find<Battle.Battle>("enemy");
		// The first contact leaves the enemy at 1 hp and the player at 9. After 0.3 seconds apart,
		// a second contact removes the enemy and logs hitenter:coin.
		Put("enemy", Play.Pos("player") + new Vector3(8, 0, 0));
		Host.Run(0.1f);
		Assert.Equal(1, enemy.hp);
		Assert.Equal(9, Play.Find<Battle.Battle>("player").hp);
		Put("enemy", Tile(18, 1));
		Host.Run(0.3f);
		string log = Play.Log(() => {
			Put("enemy", Play.Pos("player") + new Vector3(8, 0, 0));
			Host.Run(0.1f);
		});
		Assert.Null(GameObject.Find("enemy"));
		Assert.Contains("hitenter:coin", log);
	}

	[Fact]
	public void DamageTakesAtLeastOneAndWaitsBetweenHits()
	{
		Play.Scene("side");
		Battle.Battle enemy = Play.Find<Battle.Battle>("enemy"), player = Play.Find<Battle.Battle>("player");
		// Two back-to-back Damage calls leave the enemy at 1 hp, so the second falls inside the
		// wait between hits. After 0.3 seconds, a third call and one frame remove it.
		enemy.dp = 5;
		enemy.Damage(player);
		enemy.Damage(player);
		Assert.Equal(1, enemy.hp);
		Host.Run(0.3f);
		enemy.Damage(player);
		Host.Frame();
		Assert.Null(GameObject.Find("enemy"));
	}

	[Fact]
	public void MenuKeyOpensTheMainMenuWhichSaves()
	{
		Play.Scene("side");
		// Fire3 opens the select list showing セーブ, ロード and とじる; Fire1 half a second later must
		// lead to save.dat in Play.Dir.
		Play.Press("Fire3");
		Assert.True(Play.Until(() => Play.Ui.select.isFocus));
		Assert.Equal("セーブ\nロード\nとじる\n", Play.Text("select/label"));
		Host.Run(0.5f);
		Play.Press("Fire1");
		Assert.True(Play.Until(() => File.Exists(Path.Combine(Play.Dir, "save.dat"))));
	}

	[Fact]
	public void InputManagerLatchesAndToggles()
	{
		Play.Scene("battle");
		int menus = 0;
		// With Fire3 held for three frames, InputManager.menu is true in just one of them.
		Host.Hold("Fire3", "Dash", "Skip", "Left", "Up");
		for (int i = 0; i < 3; i++) { Host.Frame(); if (InputManager.menu) menus++; }
		Assert.Equal(1, menus);
		Assert.True(InputManager.Fdash && GameState.isSkip);
		// Left and Up held give dir8 UpLeft, while dir4 keeps only Left.
		Assert.Equal(Dir8.UpLeft, InputManager.dir8);
		Assert.Equal(Dir8.Left, InputManager.dir4);
		// Pause, Hide and B each toggle: the first press sets paused, wait, hidden message and
		// autoskip, and the second clears them.
		Play.Press("Pause", "Hide", "B");
		Assert.True(tk2dSpriteAnimator.g_Paused && GameState.IsWait() && GameState.isMessageHide && GameState.isAutoskip);
		Play.Press("Pause", "Hide", "B");
		Assert.False(tk2dSpriteAnimator.g_Paused || GameState.isMessageHide || GameState.isAutoskip);
		Assert.False(GameState.isSkip);
	}
}
