/*
 * A panel that only fades. Its FadeIn and FadeOut overrides keep isFocus set for the length of the
 * fade, so a script that waits on isFocus resumes only after the dissolve has finished.
 */
using UnityEngine;
using System.Collections;

public class BuiDissolve : Bui {
	static public float dissolveTime = 1;

	[Header("ITEM")]
	public BuiItemFrame frame;

	[Header("SIZE")]
	public int width = 10;
	public int height = 1;

	void Start () {
		Initialize ();
	}

	public void Setup (string n) {
		Show ();
	}

	/// <summary>
	/// Focused until the fade has ended, so a script waits on isFocus.
	/// </summary>
	public override void FadeIn (float dt) {
		base.FadeIn (dt);
		StartCoroutine ("FocusWait", dt);
	}

	public override void FadeOut (float dt) {
		base.FadeOut (dt);
		StartCoroutine ("FocusWait", dt);
	}

	/// <summary>
	/// Runs once per fade. Focus is set at the start and cleared through FocusOff after dt seconds.
	/// </summary>
	IEnumerator FocusWait (float dt) {
		isFocus = true;
		yield return Sleep (dt);
		FocusOff ();
	}

	/// <summary>
	/// Runs in the editor when inspector values change, so the frame follows width and height in
	/// text cells.
	/// </summary>
	void OnValidate () {
		if (frame) {
			frame.ResizeByUifont (width, height);
		}
	}
}
