/*
 * Status line panel that also darkens a damage overlay. Every frame it rebuilds the text from
 * GameState and sets the overlay sprite's alpha from the hp value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuiStatus2 : Bui {
	[Header("ITEM")]
	public BuiItemLabel label;
	public BuiItemFrame frame;
	public SpriteRenderer sr;

	[Header("SIZE")]
	public int width = 10;
	public int height = 1;
	public int uiFontSizeWidth = 36;
	public int uiFontSizeHeight = 48;

	GameState gs;

	void Start () {
		Initialize ();
		gs = GameState.Instance;
		Setup();
	}

	public void Setup () {
		StartCoroutine ("StatusUpdate");
		Show ();
	}

	IEnumerator StatusUpdate () {
		Color damageColor = new Color(1,1,1,0);
		while (true) {
			string ws = "ロングソード(+2)";
			// Flags are checked in the order weapon3, weapon2, weapon5, and the first one set
			// decides the weapon; otherwise the long sword is shown.
			if (gs.GetKeyAsBool ("weapon3")) {
				ws = "キングアックス(+8)";
			} else if (gs.GetKeyAsBool ("weapon2")) {
				ws = "ブロードソード(+4)";
			} else if (gs.GetKeyAsBool ("weapon5")) {
				ws = "短剣(+1)";
			}
			string t = string.Format ("体力点 {0} 精力点 {1} 技術点 {2} 幸運点 {4}\n装備 {3}",gs.GetKey("hp"), gs.GetKey("vit"), gs.GetKey("atk"), ws, gs.GetKey("luck"));
			label.Setup (t);
			float damagerate = 0;
			// hp is matched as a string: 3 gives alpha 0.3, 2 gives 0.6, and 1 or 0 gives 1. Any
			// other value leaves the overlay clear.
			switch (gs.GetKey ("hp")) {
			case "3":
				damagerate = 0.3f;
				break;
			case "2":
				damagerate = 0.6f;
				break;
			case "1":
				damagerate = 1.0f;
				break;
			case "0":
				damagerate = 1.0f;
				break;
			}
			damageColor.a = damagerate;
			sr.color = damageColor;
			yield return Sleep2 (0);
		}
	}

	void OnValidate () {
		if (frame) {
			frame.Resize (uiFontSizeWidth*width/2, uiFontSizeHeight*height+1, 1);
		}
	}
}
