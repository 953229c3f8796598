/*
 * Plays clips from Resources under Sound/. Play stops the old BGM and makes a new one, Se keeps
 * one SeEntity per name that survives scene loads, and Jingle makes a throwaway object. A name
 * with no clip does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Resources/Sound の音を鳴らす。BGM は一曲、SE は音ごとに一つを使い回す
/// </summary>
public static class SoundManager {
	static BgmEntity bgm;
	static Dictionary<string, SeEntity> se = new Dictionary<string, SeEntity> ();

	static AudioClip Load (string n) {
		return Resources.Load<AudioClip> ("Sound/" + n);
	}

	public static void Play (string n) {
		AudioClip c = Load (n);
		if (c == null) return;
		Stop ();
		bgm = new GameObject ("bgm").AddComponent<BgmEntity> ();
		bgm.Initialize (c);
		bgm.Play ();
	}

	public static void Stop () {
		if (bgm) bgm.Stop ();
		bgm = null;
	}

	public static void Stop (float dt) {
		if (bgm) bgm.Stop (dt);
		bgm = null;
	}

	public static void Se (string n) {
		SeEntity e;
		// An entry whose object has been destroyed is built again.
		if (!se.TryGetValue (n, out e) || !e) {
			AudioClip c = Load (n);
			if (c == null) return;
			e = new GameObject ("se").AddComponent<SeEntity> ();
			Object.DontDestroyOnLoad (e);
			e.Initialize (c);
			se [n] = e;
		}
		e.Play ();
	}

	public static void Jingle (string n) {
		AudioClip c = Load (n);
		if (c == null) return;
		JingleEntity j = new GameObject ("jingle").AddComponent<JingleEntity> ();
		j.Initialize (c);
		// The object is destroyed once the time PlayOneshot returns has passed.
		Object.Destroy (j.gameObject, j.PlayOneshot ());
	}
}
