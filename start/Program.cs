// The game's start: builds the named scene, optionally starts an event in it, then runs frames
// with the keys held read as lines from standard input (a last word *N holds them N frames),
// printing the screen after each line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 1) {
			Console.Error.WriteLine("usage: Start SCENE [EVENT]   (scenes: " + string.Join(", ", Scenes.Names) + ")");
			return 2;
		}
		Application.dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "save");
		Directory.CreateDirectory(Application.dataPath);
		Scenes.Start(args[0], args.Length > 1 ? args[1] : null);
		var screen = new ScreenText();
		screen.RunStable();
		screen.Print();
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			List<string> keys = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			int frames = 1;
			if (keys.Count > 0 && Regex.IsMatch(keys[keys.Count - 1], @"^\*\d+$")) {
				frames = int.Parse(keys[keys.Count - 1].Substring(1));
				keys.RemoveAt(keys.Count - 1);
			}
			Host.Hold(keys.ToArray());
			for (int i = 0; i < frames; i++) Host.Frame();
			Host.Hold();
			screen.RunStable();
			screen.Print();
		}
		return 0;
	}
}

/// <summary>What the screen shows: live text meshes, sprites and pictures whose alpha is above 0.</summary>
public class ScreenText
{
	Dictionary<string, string> shown = new Dictionary<string, string>();

	static string Path(Transform t) { return t.parent ? Path(t.parent) + "/" + t.name : t.name; }

	public static Dictionary<string, string> Read()
	{
		var d = new Dictionary<string, string>();
		foreach (tk2dTextMesh m in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
			if (m.color.a > 0 && m.committedText.Trim().Length > 0)
				d[Path(m.transform)] = Regex.Replace(m.committedText, @"\^\d", string.Empty).TrimEnd('\n').Replace("\n", "\n    ");
		foreach (tk2dBaseSprite s in UnityEngine.Object.FindObjectsOfType<tk2dBaseSprite>()) {
			if (s.color.a <= 0) continue;
			tk2dSpriteAnimator a = s.GetComponent<tk2dSpriteAnimator>();
			Vector3 p = s.transform.position;
			d[Path(s.transform)] = string.Format("({0}, {1})", p.x, p.y) + (a ? " " + a.CurrentClip.name : string.Empty);
		}
		foreach (SpriteRenderer r in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
			if (r.sprite != null && r.material.color.a > 0)
				d[Path(r.transform)] = string.Format("({0}, {1}) picture {2}x{3}", r.transform.position.x, r.transform.position.y, r.sprite.rect.width, r.sprite.rect.height);
		return d;
	}

	/// <summary>Runs until the screen has not changed for half a second, five seconds at most.</summary>
	public void RunStable()
	{
		Dictionary<string, string> last = Read();
		int same = 0;
		for (int i = 0; i < 300 && same < 30 && !Application.isQuitting; i++) {
			Host.Frame();
			Dictionary<string, string> now = Read();
			same = now.Count == last.Count && !now.Except(last).Any() ? same + 1 : 0;
			last = now;
		}
	}

	public void Print()
	{
		Dictionary<string, string> now = Read();
		foreach (var kv in now)
			if (!shown.ContainsKey(kv.Key) || shown[kv.Key] != kv.Value) Console.WriteLine(kv.Key + ": " + kv.Value);
		foreach (string k in shown.Keys.Where(k => !now.ContainsKey(k))) Console.WriteLine(k + ": -");
		shown = now;
	}
}
