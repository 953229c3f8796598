/*
 * Base class for each faded element. It keeps a color and a fade level, and the sprite subclasses
 * copy that color to their renderer every frame. FadeIn and FadeOut stop any fade still running,
 * then either snap the alpha or start a coroutine that moves it to the new value over dt seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuiItem : BuAction {
	[HideInInspector]
	public Color color;
	[HideInInspector]
	public float fade;

	public BuiItem () {
	}

	public void Initialize () {
		fade = 0.0f;
	}

	/// <summary>
	/// Alpha starts at 0, so items begin invisible until a fade-in.
	/// </summary>
	public Color Initialize (Color c) {
		fade = 0.0f;
		color = c;
		color.a = 0.0f;
		return color;
	}

	public void FadeOut (float dt) {
		// Both fades are stopped first, so a new request overrides one in progress.
		StopCoroutine ("_FadeOut");
		StopCoroutine ("_FadeIn");
		if (dt > 0) {
			StartCoroutine ("_FadeOut", dt);
		} else {
			color.a = 0;
			fade = 0;
		}
	}

	IEnumerator _FadeOut (float dt) {
		// dt becomes a rate per second. For example, dt 0.5 gives 2, and fade drops from 1 to 0 in
		// about half a second.
		dt = 1 / dt;
		fade = 1;
		while (fade > 0) {
			fade = fade - dt * Time.deltaTime;
			// Min keeps the alpha from jumping up when an item that is already partly faded starts
			// fading out.
			color.a = Mathf.Min (color.a, fade);
			yield return Sleep2 (0);
		}
		color.a = 0;
		fade = 0;
	}

	public void FadeIn (float dt) {
		StopCoroutine ("_FadeOut");
		StopCoroutine ("_FadeIn");
		if (dt > 0) {
			StartCoroutine ("_FadeIn", dt);
		} else {
			color.a = 1;
			fade = 1;
		}
	}

	IEnumerator _FadeIn (float dt) {
		dt = 1 / dt;
		fade = 0;
		while (fade < 1) {
			fade = fade + dt * Time.deltaTime;
			// Max keeps an alpha that is already higher from dropping at the start of a fade-in.
			color.a = Mathf.Max (color.a, fade);
			yield return Sleep2 (0);
		}
		color.a = 1;
		fade = 1;
	}
}
