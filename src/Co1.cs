/*
 * Logs frame counts around nested coroutine starts after a 0.1-second delay. StartCoroutine runs
 * each coroutine up to its first yield before returning, so the logs print pre, c1pre, c2pre,
 * c1post and then post.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Co1 : MonoBehaviour {

	IEnumerator Start () {
		yield return new WaitForSeconds (0.1f);
		Debug.Log ("pre" + Time.frameCount);
		StartCoroutine ("C1");
		Debug.Log ("post" + Time.frameCount);

	}

	IEnumerator C1() {
		Debug.Log ("c1pre:" + Time.frameCount);
		StartCoroutine ("C2");
		Debug.Log ("c1post:" + Time.frameCount);
		yield return null;
	}

	IEnumerator C2() {
		Debug.Log ("c2pre:" + Time.frameCount);
		// Suspends C2 until a later frame, so c2post logs a higher frame count than c2pre.
		yield return null;
		Debug.Log ("c2post:" + Time.frameCount);
	}

	void Update () {
		Debug.Log ("アプデ");	
	}
}
