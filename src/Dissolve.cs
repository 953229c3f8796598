/*
 * Animates a tk2dSprite's alpha over dissolveTime seconds with coroutines; Ffocus is set when a
 * fade starts and cleared when it finishes.
 */
using UnityEngine;
using System.Collections;

/// disolveするやつ
public class Dissolve : BuMonoBehaviour {
	public bool Ffocus = false;
	public static float dissolveTime = 1f;
	
	tk2dSprite sprite;

	void Awake() {
		this.sprite = this.GetComponent<tk2dSprite>();
		Color color = sprite.color;
		color.a = 1f;
		sprite.color=color;
	}

	/// フェードアウト
	IEnumerator _Fadeout ( Color color ) {
		Color c = color;
		c.a=0f;
		sprite.color = c;
		// Rate per second: with dissolveTime at 1, alpha climbs from 0 to 1 over one second of
		// frame time.
		float dt = 1.0f/dissolveTime;
		float a = 0.0f;
		while( a < 1f ){
			a += dt*Time.deltaTime;
			c.a = Mathf.Max( c.a, a );
			sprite.color = c;
			yield return Sleep(0f);
		}
		// Ends on the caller's color exactly, including its alpha.
		sprite.color = color;
		Ffocus=false;
	}
	
	/// フェードイン
	IEnumerator _Fadein () {
		Color c = sprite.color;
		c.a=1f;
		sprite.color = c;
		float dt = 1.0f/dissolveTime;
		float a = 1f;
		while( a > 0f ){
			a -= dt*Time.deltaTime;
			c.a = Mathf.Min( c.a, a );
			sprite.color = c;
			yield return Sleep(0f);
		}
		c.a=0f;
		sprite.color = c;
		Ffocus=false;
	}


	public void Fadein () {
		Ffocus = true;
		// Both fades are stopped first so only one runs at a time. StopCoroutine by name only
		// affects coroutines that were started by name, which is why the string forms are used.
		StopCoroutine ("_Fadein");
		StopCoroutine ("_Fadeout");
		StartCoroutine ("_Fadein");
	}
	
	public void Fadeout ( Color c ) {
		Ffocus = true;
		StopCoroutine ("_Fadein");
		StopCoroutine ("_Fadeout");
		StartCoroutine ("_Fadeout",c);
	}
}
