using System;
using System.IO;
using UnityEngine;

/// <summary>Plays the game as the start does: its scenes, held keys, frames.</summary>
static class Play
{
	public static string Dir;

	/// <summary>A fresh game in the start's scene, with the event started when one is named.</summary>
	public static void Scene(string scene, string ev = null, Action setup = null)
	{
		Host.Reset();
		Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Dir);
		Application.dataPath = Dir;
		UnityEngine.Random.InitState(1);
		Scenes.Start(scene, ev);
		if (setup != null) setup();
		Host.Frame();
	}

	/// <summary>Holds the keys for one frame, then lets go.</summary>
	public static void Press(params string[] keys)
	{
		Host.Hold(keys);
		Host.Frame();
		Host.Hold();
		Host.Frame();
	}

	public static bool Until(Func<bool> condition, float seconds = 5f) { return Host.RunUntil(condition, seconds); }

	/// <summary>Runs the event to its end.</summary>
	public static void Event(string ev, string scene = "side", Action setup = null)
	{
		Scene(scene, ev, setup);
		Until(() => !GameState.isScenarioRunning, 10f);
	}

	public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	public static UIController Ui { get { return Find<UIController>("uiController"); } }
	public static string Key(string key) { return GameState.Instance.GetKey(key); }
	public static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }
	/// <summary>The committed text of a window's part, e.g. "message/label".</summary>
	public static string Text(string path)
	{
		Transform t = GameObject.Find("uiController").transform;
		foreach (string n in path.Split('/')) t = t.FindR(n);
		return t.GetComponent<tk2dTextMesh>().committedText;
	}
	public static string Clip(string name) { return Find<tk2dSpriteAnimator>(name).CurrentClip.name; }

	/// <summary>What the game logs while the action runs, errors included.</summary>
	public static string Log(Action a)
	{
		TextWriter old = Console.Out, oldError = Console.Error;
		var w = new StringWriter();
		Console.SetOut(w);
		Console.SetError(w);
		try { a(); } finally { Console.SetOut(old); Console.SetError(oldError); }
		return w.ToString();
	}
}
