/*
 * Layered picture display. Each integer layer is a child object with a SpriteRenderer, drawn in
 * the ui sorting layer in order of its index, and holds a BuiItemPicture. Loading a layer replaces
 * its object and fades the new picture in. Show and clear fade existing layers, and each operation
 * holds focus for its fade time so a script waiting on isFocus can follow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuiPicture : Bui {
	public Material mat;
	public int width = BuiConfig.pictureWidth;
	public int height = BuiConfig.pictureHeight;
	public float scale = 1;// 表示スケール
	/// <summary>
	/// Keys are layer indices; each value is that layer's picture item.
	/// </summary>
	Dictionary<int, BuiItemPicture> layer = new Dictionary<int, BuiItemPicture>();

	public override void Terminate () {
		base.Terminate ();
		foreach (BuiItemPicture b in layer.Values) {
			Destroy (b.gameObject);
		}
		layer.Clear ();
	}

	void AddNewLayer (int layerIndex) {
		GameObject o = new GameObject ("pic");
		o.layer = LayerMask.NameToLayer ("UI");
		o.name = "layer" + layerIndex;
		o.transform.parent = transform;
		o.transform.localPosition = Vector3.zero;
		SpriteRenderer bmr = o.AddComponent<SpriteRenderer> ();
		bmr.material = mat;
		bmr.sortingLayerName = "ui";
		// Higher layer indices draw on top.
		bmr.sortingOrder = layerIndex;
		BuiItemPicture sc = o.AddComponent<BuiItemPicture> ();
		sc.Scale (scale);
		sc.Load (string.Empty, width, height);
		layer [layerIndex] = sc;
		AddItem (sc);
	}

	public void LayerShow (int l, float dt) {
		// In skip mode the picture appears without a fade.
		dt = GameState.isSkip?0:dt;
		if (layer.ContainsKey (l)) {
			FocusOn ();
			layer [l].FadeIn (dt);
			StartCoroutine ("FocusWait", dt);
		}
	}

	public void LayerLoad (string n, int l, float dt) {
		dt = GameState.isSkip?0:dt;
		if (layer.ContainsKey (l)) {
			BuiItemPicture s = layer [l];
			layer.Remove (l);
			// The old picture is moved 0.1 along z and taken out of the fade list. It is destroyed
			// 0.05 s after the new picture's fade time has passed.
			s.transform.position += new Vector3(0,0,0.1f);
			DelItem (s);
			Destroy (s.gameObject, dt+0.05f);
		}
		AddNewLayer (l);
		// The picture is loaded after the new layer has been created, so the new layer is still
		// transparent until LayerShow fades it in.
		layer [l].Load (n, width, height);
		LayerShow (l, dt);
	}

	public void LayerClear (int l, float dt) {
		// In skip mode 0.001 is used instead of 0, so the item's fade coroutine runs rather than
		// the path that sets alpha at once.
		dt = GameState.isSkip?0.001f:dt;
		// Show and clear do nothing for a layer that has not been loaded.
		if (layer.ContainsKey (l)) {
			FocusOn ();
			layer [l].FadeOut (dt);
			StartCoroutine ("FocusWait", dt);
		}
	}

	IEnumerator FocusWait (float dt) {
		yield return Sleep (dt);
		FocusOff ();
	}

	public void Awake () {
		layer = new Dictionary<int, BuiItemPicture>();
	}

	void Start () {
		Initialize ();
	}
}
