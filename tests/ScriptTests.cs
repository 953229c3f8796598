/*
 * Starts named event scripts through Play.Event or Play.Scene and checks what they leave:
 * GameState keys, committed UI text, animation clips, sprites, audio entities and the save file.
 * Play.Scene resets the shared host, points Application.dataPath at a fresh temporary folder and
 * seeds Random with 1, so dice rolls and file paths repeat from run to run. These tests share that
 * static state and the process-wide console, so the assembly attribute turns off parallel runs.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
	[Fact]
	public void VariablesAndJumpsLeaveTheirValuesInGameState()
	{
		Play.Event("vars");
		Assert.Equal("3", Play.Key("a"));
		Assert.Equal("bg", Play.Key("r"));
		Assert.Equal("true", Play.Key("n"));
		Assert.Equal("t", Play.Key("included"));
	}

	[Fact]
	public void CallReturnMacrosIncludesAndRelativeLabels()
	{
		Play.Event("calls");
		Assert.Equal("8", Play.Key("x"));
		Assert.Equal("8", Play.Key("after"));
		Assert.Equal("ok", Play.Key("__ret__"));
		Assert.Equal("t", Play.Key("included"));
		// An unset key reads back as "_NULL_".
		Assert.Equal("_NULL_", Play.Key("skipped"));
		Assert.Equal("3", Play.Key("i"));
	}

	[Fact]
	public void KeysReadAsTrueWhenTheyStartWithTOrArePositive()
	{
		Play.Scene("side");
		GameState gs = GameState.Instance;
		gs.SetKey("a", "True");
		gs.SetKey("b", "2");
		gs.SetKey("c", "0");
		gs.SetKey("d", "yes");
		// "True" starts with T and "2" is positive; "0", "yes" and an unset key all read as false.
		Assert.True(gs.GetKeyAsBool("a") && gs.GetKeyAsBool("b"));
		Assert.False(gs.GetKeyAsBool("c") || gs.GetKeyAsBool("d") || gs.GetKeyAsBool("none"));
	}

	[Fact]
	public void MessageWrapsTypesAndWaitsForFire1()
	{
		Play.Scene("side", "mes");
		Assert.True(Play.Until(() => Play.Text("message/label").EndsWith("あか\n")));
		// The first line fills with sixteen full-width characters, 「 plus fifteen kana, and each
		// wrapped line is expected to begin with ^0.
		Assert.Equal("「あいうえおかきくけこさしすせそ\n^0　たちつてとなにぬ」\n^0^1あか\n", Play.Text("message/label"));
		Host.Run(1f);
		// Without Fire1 the script keeps waiting, so done stays unset.
		Assert.Equal("_NULL_", Play.Key("done"));
		Play.Press("Fire1");
		Assert.True(Play.Until(() => Play.Key("done") == "t"));
		Assert.Contains("おわり", Play.Text("message/label"));
		Assert.True(GameState.Instance.dicReaded.ContainsKey("__read__mes__top"));
	}

	[Fact]
	public void MessageKeepsKinsokuOnTheLineAndCountsHalfWidthAsHalf()
	{
		Play.Scene("side");
		Play.Ui.message.Setup("あいうえおかきくけこさしすせそた。ち");
		Assert.True(Play.Until(() => Play.Text("message/label").EndsWith("ち\n")));
		// The 。 stays on the line it follows, making that line seventeen characters, one more than
		// a normal wrap of sixteen.
		Assert.Equal("あいうえおかきくけこさしすせそた。\n^0ち\n", Play.Text("message/label"));
		Play.Press("Fire1");
		Play.Ui.message.Setup(new string('a', 33));
		// At half width each, 32 a's fill one line like sixteen full-width characters, so the 33rd
		// wraps onto a line starting with ^0.
		Assert.True(Play.Until(() => Play.Text("message/label").EndsWith("a\n^0a\n")));
	}

	[Fact]
	public void ChoiceSkipsHiddenItemsGreysFlaggedOnesAndJumps()
	{
		Play.Scene("side", "sel");
		Assert.True(Play.Until(() => Play.Ui.select.isFocus));
		Assert.Equal("いち\n^1さん^0\n", Play.Text("select/label"));
		Host.Run(0.5f);
		Play.Press("Down");
		Host.Run(0.5f);
		Play.Press("Fire1");
		Assert.True(Play.Until(() => Play.Text("select/label") == "いち\nに\n"));
		Host.Run(0.5f);
		Play.Press("Fire1");
		Assert.True(Play.Until(() => !GameState.isScenarioRunning));
		Assert.Equal("one", Play.Key("r"));
	}

	[Fact]
	public void SelectKeepsDisabledItemsAndWrapsUpward()
	{
		Play.Scene("side");
		BuiSelect s = Play.Ui.select;
		s.Setup(new[] { "a", "~b", "c" }, 0, 2, true);
		Host.Run(0.5f);
		Play.Press("Up");
		// Up from index 0 wraps to the last item, index 2.
		Assert.Equal(2, s.Index());
		Host.Run(0.5f);
		Play.Press("Up");
		Host.Run(0.5f);
		Play.Press("Fire1");
		// The second Up lands on the disabled ~b, so Fire1 leaves the select focused; Fire3 closes
		// it with selectedIndex at 2.
		Assert.True(s.isFocus);
		Play.Press("Fire3");
		Assert.False(s.isFocus);
		Assert.Equal(2, s.selectedIndex);
	}

	[Fact]
	public void DiceRollEndsOnTheGivenFaces()
	{
		Play.Event("dice");
		Assert.Equal("dice_3", Play.Clip("diceA"));
		Assert.Equal("dice_5", Play.Clip("diceB"));
		Assert.Equal("t", Play.Key("_luck_3"));
		Assert.Equal("f", Play.Key("_luck_2"));
		Assert.InRange(int.Parse(Play.Key("sum")), 2, 12);
		Assert.Equal("t", Play.Key("hit"));
		// Random was seeded in Play.Scene, so these hundred rolls repeat every run, and one of
		// them must show face 6.
		Assert.Contains("dice_6", Enumerable.Range(0, 100).Select(i => { Play.Ui.dice.Setup(); return Play.Clip("diceA"); }));
	}

	[Fact]
	public void PictureLayersLoadFromResourcesAndHideAlone()
	{
		Play.Event("pic");
		SpriteRenderer layer = Play.Find<SpriteRenderer>("layer1");
		Assert.Equal(File.ReadAllBytes("Resources/pic/face.png"), layer.sprite.texture.imageBytes);
		Assert.Equal(1f, layer.material.color.a);
		Assert.Equal(0f, Play.Find<SpriteRenderer>("layer2").material.color.a);
	}

	[Fact]
	public void FadeWaitsItsTimeFrameSwitchesTheMessageWindowAndStatusShowsTheState()
	{
		float start = Time.time;
		Play.Scene("side", "frame");
		Assert.True(Play.Until(() => Play.Key("faded") == "t"));
		// start is read before Play.Scene, so the scene's first frame counts toward the 0.6 to 0.7
		// second window.
		Assert.InRange(Time.time - start, 0.6f, 0.7f);
		Assert.Equal(1f, Play.Ui.dissolve.frame.color.a);
		Assert.True(Play.Until(() => !GameState.isScenarioRunning));
		Assert.Equal("page", Play.Ui.message.name);
		Assert.Equal("にまいめ\n", Play.Text("page/label"));
		Assert.StartsWith("体力点 3 ", Play.Text("status/label"));
		Assert.Equal(0.3f, Play.Find<SpriteRenderer>("damage").color.a);
	}

	[Fact]
	public void TopShowsItsStatusAndALabelAScriptFills()
	{
		Play.Event("label", "top");
		Assert.StartsWith("体力点   5(", Play.Text("status/label"));
		Assert.Equal("やあ", Play.Text("notice/label"));
	}

	[Fact]
	public void SoundsPlayThroughTheirEntities()
	{
		Play.Event("sound");
		Assert.Equal("dice", Object.FindObjectOfType<BgmEntity>().name);
		Assert.True(Object.FindObjectOfType<BgmEntity>().GetComponent<AudioSource>().isPlaying);
		Assert.True(Object.FindObjectOfType<SeEntity>().GetComponent<AudioSource>().isPlaying);
		Assert.NotNull(Object.FindObjectOfType<JingleEntity>());
	}

	[Fact]
	public void SaveThenLoadRestoresTheState()
	{
		Play.Event("save");
		// Play.Dir is where Play.Scene pointed Application.dataPath, so the save lands there.
		Assert.True(File.Exists(Path.Combine(Play.Dir, "save.dat")));
		Assert.Equal("5", Play.Key("x"));
	}

	[Fact]
	public void LoadRefusesAForeignType()
	{
		Play.Scene("side");
		// The file holds a serialized System.Version instead of game state, and Load must reject
		// it with SerializationException.
		using (var f = File.Create(Path.Combine(Play.Dir, "save.dat"))) new BinaryFormatter().Serialize(f, new System.Version(1, 2));
		Assert.Throws<SerializationException>(() => GameState.Instance.Load());
	}

	[Fact]
	public void ScriptsMoveSendHideDestroyAndLoadScenes()
	{
		// The setup runs before the scene's first frame, placing sign at (128, 16, 5); the script
		// should move it 32 further in x.
		Play.Scene("side", "objects", () => GameObject.Find("sign").transform.position = new Vector3(8 * 16, 16, 5));
		Assert.True(Play.Until(() => Play.Key("moved") == "t"));
		Assert.Equal(new Vector3(8 * 16, 16, 5), Play.Pos("player"));
		Assert.Equal(new Vector3(10 * 16, 16, 5), Play.Pos("sign"));
		Assert.Equal("door_open", Play.Clip("door"));
		Assert.Null(GameObject.Find("fx"));
		Assert.Null(GameObject.Find("eventset"));
		Assert.True(Play.Until(() => GameObject.Find("player").GetComponent<PlayerController2>() != null));
	}
}
