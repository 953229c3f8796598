/*
 * Status panel that rebuilds its text from GameState every frame. Start calls Setup, which starts
 * the update loop and shows the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuiStatus : Bui {
	[Header("ITEM")]
	public BuiItemLabel label;
	public BuiItemFrame frame;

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
		while (true) {
			string ws = "ロングソード";
			// Weapon flags are checked from weapon3 down to weapon2, so the first one set wins and
			// the long sword is the default.
			if (gs.GetKeyAsBool ("weapon3")) {
				ws = "キングアックス";
			} else if (gs.GetKeyAsBool ("weapon2")) {
				ws = "ブロードソード";
			}
			// Fields are right-aligned to width 2. Index 4 is hpmax, shown in parentheses after
			// hp.
			string t = string.Format ("体力点  {0,2}({4,2})\n精力点  {1,2}\n技術点  {2,2}\n{3}",gs.GetKey("hp"), gs.GetKey("vit"), gs.GetKey("atk"), ws, gs.GetKey("hpmax"));
			label.Setup (t);
			yield return Sleep2 (0);
		}
	}

	void OnValidate () {
		if (frame) {
			// width counts half-width units, so it is halved to cells. For example, 10 gives 5
			// cells, or 180 wide.
			frame.Resize (uiFontSizeWidth*width/2, uiFontSizeHeight*height+1, 1);
		}
	}
}
