/*
 * Cursor sprite that moves in steps of one text cell from where it was placed. Update copies the
 * item's fade color to the sprite and, when Fanim is set, plays the play or stop animation by the
 * focus flag. PosToIndex turns a local position back into a row.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dSprite))]
[RequireComponent(typeof(tk2dSpriteAnimator))]
[AddComponentMenu ("BUI/BuiItemCursol")]
public class BuiItemCursor : BuiItem {
	tk2dSprite sprite;
	tk2dSpriteAnimator anim;
	Vector3 initPos;
	bool Ffocus;
	public bool Fanim;
	int row = 1;	//未使用
	int column = 1;
	public int uiFontSizeWidth = 36;
	public int uiFontSizeHeight = 48;

	void Start () {
		sprite = GetComponent<tk2dSprite> ();
		sprite.color = Initialize (sprite.color);
		anim = GetComponent<tk2dSpriteAnimator> ();
		// The start position is captured once, so Locate offsets from the cursor's placement in
		// the scene and not from its last position.
		initPos = transform.localPosition;
	}

	public void Focus (bool f) {
		Ffocus = f;
	}

	public void Locate (int x, int y) {
		// Columns move right and rows move down. For example, x 0 and y 2 gives initPos plus (0,
		// -96) at the default height of 48.
		Vector3 p = initPos+new Vector3(x*uiFontSizeWidth,-y*uiFontSizeHeight);
		transform.localPosition = p;
	}

	public int PosToIndex (Vector3 v) {
		float f = v.y+4;
		// The cast applies to f before the integer division, which truncates toward zero. For
		// example, y -100 becomes -96, and -96 / -48 gives row 2. Any f between -47 and 47 gives
		// row 0.
		return (int)f / -uiFontSizeHeight;
	}

	void Update () {
		sprite.color = color;
		if (Fanim) {
			if (Ffocus)
				anim.Play ("cursor_play");
			if (!Ffocus)
				anim.Play ("cursor_stop");
		}
	}
}
