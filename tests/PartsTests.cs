/*
 * Drives the game's tween actions and several UI and editor components inside a scene built by
 * Play.Scene, advancing time with Host.Run, Host.Frame and Play.Press, then asserting on
 * transforms, text meshes and logged output. Tween adds only public wrappers around BuAction's
 * protected run, stop and running members, so tests can start action trees directly. Each test
 * begins with Play.Scene, which resets the host first.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Runs BuAction's protected tweens, as the game's own actions do.</summary>
public class Tween : BuAction
{
	public void Run(BuActionEntity a) { BuActionRun(a); }
	public void Stop() { BuActionStop(); }
	public bool Running { get { return IsActionRunning(); } }
}

public class PartsTests
{
	/// <summary>
	/// Tweens hang under sceneRoot; the expected positions below show they start at (16, 16).
	/// </summary>
	static Tween NewTween() { return Scenes.Obj("tween", GameObject.Find("sceneRoot").transform, 16, 16).AddComponent<Tween>(); }

	[Fact]
	public void TweensMoveJumpRotateShakeWaitAndCall()
	{
		Play.Scene("side");
		Tween t = NewTween();
		bool called = false;
		BuSequence seq = new BuSequence();
		seq.Add(new BuSpeed(2f));
		seq.Add(new BuMoveBy(0.1f, new Vector3(16, 0, 0), BuEase.inoutCos));
		seq.Add(new BuJumpBy(0.1f, new Vector3(0, 16, 0), 8f));
		seq.Add(new BuShake(0.1f, 4f, 10f, BuEase.Sin));
		seq.Add(new BuRotateBy(0.1f, 90f));
		seq.Add(new BuWait(0.1f));
		seq.Add(new BuCall(() => called = true));
		t.Run(seq);
		// Host.Run(0.3f) stops partway through, so the sequence must still be running; Until then
		// runs up to two more seconds for BuCall to fire.
		Host.Run(0.3f);
		Assert.True(t.Running);
		Assert.True(Play.Until(() => called, 2f));
		// The move and the jump each add 16 to one axis from (16, 16), and the shake is expected
		// to leave no offset.
		Assert.Equal(new Vector3(32, 32, 0), t.transform.position);
		Assert.Equal(90f, t.transform.rotation.eulerAngles.z, 1);
	}

	[Fact]
	public void SequenceWaitsForEachStepWhileParallelRunsThemTogether()
	{
		Play.Scene("side");
		Tween a = NewTween(), b = NewTween();
		BuSequence seq = new BuSequence();
		seq.Add(new BuMoveBy(0.2f, new Vector3(16, 0, 0)));
		seq.Add(new BuMoveBy(0.2f, new Vector3(0, 16, 0)));
		BuParallel par = new BuParallel();
		par.Add(new BuMoveBy(0.2f, new Vector3(16, 0, 0)));
		par.Add(new BuRotateBy(0.2f, 90f, BuEase.linear));
		a.Run(seq);
		b.Run(par);
		// At 0.3 seconds the sequence has done its first 0.2-second move and is 0.1 seconds into
		// the second, while both 0.2-second parallel steps are done.
		Host.Run(0.3f);
		Assert.Equal(32f, a.transform.position.x);
		Assert.True(a.transform.position.y < 32f);
		Assert.False(b.Running);
		Assert.Equal(new Vector3(32, 16, 0), b.transform.position);
		Assert.Equal(90f, b.transform.rotation.eulerAngles.z, 1);
		// Stop must freeze the half-done second move, so further frames leave the position
		// unchanged.
		a.Stop();
		Vector3 stopped = a.transform.position;
		Host.Run(0.3f);
		Assert.Equal(stopped, a.transform.position);
	}

	[Fact]
	public void MultipageSelectPagesAndPicksAcrossPages()
	{
		Play.Scene("side");
		Transform ui = GameObject.Find("uiController").transform;
		BuiMultipageSelect m = Scenes.Obj("multi", ui).AddComponent<BuiMultipageSelect>();
		m.cursor = Scenes.Obj("cursor", m.transform).AddComponent<BuiItemCursor>();
		m.itemLabel = Scenes.Obj("label", m.transform).AddComponent<BuiItemLabel>();
		m.frame = Scenes.Obj("frame", m.transform).AddComponent<BuiItemFrame>();
		m.pageCursol = Scenes.Obj("page", m.transform).AddComponent<tk2dTextMesh>().gameObject.AddComponent<BuiItemTextCursol>();
		m.itemParPage = 2;
		m.Fresize = true;
		Host.Frame();
		// Five items at two per page give three pages; two Down presses take the cursor from the
		// first item to index 2, the first of page 2.
		m.Setup(new[] { "a", "b", "c", "d", "e" }, 0, -1);
		Host.Run(0.5f);
		Play.Press("Down");
		Host.Run(0.5f);
		Play.Press("Down");
		Assert.Equal("c\nd\n", Play.Text("multi/label"));
		Assert.Equal("PAGE 2/3", Play.Text("multi/page"));
		Host.Run(0.5f);
		Play.Press("Fire1");
		Assert.Equal(2, m.selectedIndex);
		Assert.Equal(new Vector2(2 * 38 + 12, 6 * 53 + 8), m.frame.GetComponent<tk2dSlicedSprite>().dimensions);
		Assert.Equal(1f, m.itemLabel.color.a);
		Menu menu = ui.gameObject.AddComponent<Menu>();
		menu.Initialize();
		Assert.Contains(m, menu.guiContainers);
	}

	[Fact]
	public void SmallPartsDoTheirWork()
	{
		Play.Scene("side");
		Transform root = GameObject.Find("sceneRoot").transform;
		string log = Play.Log(() => {
			root.gameObject.AddComponent<Co1>();
			Scenes.Obj("mes", root).AddComponent<mes1>().mes = Play.Ui.message;
			Host.Run(0.2f);
		});
		// The backreference \1 demands the same number on all five logged lines, in the order pre,
		// c1pre, c2pre, c1post, post.
		Assert.Matches(@"pre(\d+)\nc1pre:\1\nc2pre:\1\nc1post:\1\npost\1\n", log);
		GameTurn turn = root.gameObject.AddComponent<GameTurn>();
		Host.Frame();
		turn.PlayerEnd();
		Play.Press("0");
		Assert.True(turn.IsPlayerTurn());
		GameObject o = Scenes.Obj("fade", root, 5, 5);
		o.AddComponent<tk2dSprite>();
		o.AddComponent<AudioSource>().clip = new AudioClip();
		o.AddComponent<AudioPlay>();
		o.AddComponent<BuiPositionSetup>();
		Dissolve d = o.AddComponent<Dissolve>();
		d.Fadein();
		tk2dUISpriteAnimator anim = o.AddComponent<tk2dUISpriteAnimator>();
		anim.Play("spin");
		// Over 1.1 seconds the fade-in should bring the sprite's alpha to 0 and clear Ffocus,
		// BuiPositionSetup should move the object from (5, 5) to the origin, and the clip should
		// pass one second.
		Host.Run(1.1f);
		Assert.True(o.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(Vector3.zero, o.transform.position);
		Assert.False(d.Ffocus);
		Assert.Equal(0f, o.GetComponent<tk2dSprite>().color.a);
		Assert.True(anim.ClipTimeSeconds > 1f);
		Assert.Contains("さしすせそ", Play.Text("message/label"));
		Assert.Equal("Began,1,(1.0, 2.0),(0.0, 0.0),0.5", new tk2dUITouch(TouchPhase.Began, 1, new Vector2(1, 2), new Vector2(0, 0), 0.5f).ToString());
	}

	[Fact]
	public void EditorHelpersDrawGridsPreviewAndRename()
	{
		Play.Scene("side");
		Transform root = GameObject.Find("sceneRoot").transform;
		Gizmos.lines.Clear();
		BuiGuide guide = Scenes.Obj("guide", root).AddComponent<BuiGuide>();
		guide.SendMessage("OnDrawGizmos");
		// 2*21 + 2*12 + 2*5 + 2*3 + 4 = 86 lines for the guide, and below 4 + 7 + 3 + 6 = 20 for
		// the map guide.
		Assert.Equal(2 * 21 + 2 * 12 + 2 * 5 + 2 * 3 + 4, Gizmos.lines.Count);
		Gizmos.lines.Clear();
		MapGuide map = Scenes.Obj("mapguide", root).AddComponent<MapGuide>();
		map.SendMessage("OnDrawGizmos");
		Assert.Equal(4 + 7 + 3 + 6, Gizmos.lines.Count);
		Play.Ui.select.SendMessage("OnValidate");
		Assert.Equal("12345678901234567890\n2\n3", Play.Text("select/label"));
		ScenarioTrigger trigger = Play.Find<ScenarioTrigger>("sign");
		// An empty eventName keeps the object's name, while "town/sign" becomes "town_sign", a
		// slash turned into an underscore.
		trigger.eventName = string.Empty;
		trigger.SendMessage("OnValidate");
		Assert.Equal("sign", trigger.name);
		trigger.eventName = "town/sign";
		trigger.SendMessage("OnValidate");
		Assert.Equal("town_sign", trigger.name);
		// isPlaying stays false for the rest of this test, including the dissolve's OnValidate.
		Application.isPlaying = false;
		GameObject frame = Scenes.Obj("newframe", root);
		frame.SetActive(false);
		Play.Ui.dissolve.frame = frame.AddComponent<BuiItemFrame>();
		Play.Ui.dissolve.SendMessage("OnValidate");
		Assert.Equal(new Vector2(10 * 38 + 12, 53 + 8), frame.GetComponent<tk2dSlicedSprite>().dimensions);
		// Align is expected to move (21, 3) to (16, 0) when its selected gizmos draw.
		GameObject a = Scenes.Obj("align", root, 21, 3);
		a.AddComponent<Align>().SendMessage("OnDrawGizmosSelected");
		Assert.Equal(new Vector3(16, 0, 0), a.transform.position);
		// No assertion follows: the test only needs SceneComment's gizmo drawing to run without
		// throwing.
		root.gameObject.AddComponent<SceneComment>().SendMessage("OnDrawGizmos");
	}
}
