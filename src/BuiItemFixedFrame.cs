/*
 * Frame sprite with no behaviour of its own: it starts transparent and shows the item's fade color
 * every frame.
 */
using UnityEngine;

public class BuiItemFixedFrame : BuiItem {
	tk2dSprite sprite;

	void Awake () {
		sprite = GetComponent<tk2dSprite> ();
		sprite.color = Initialize (sprite.color);
	}

	void Update () {
		sprite.color = color;
	}
}
