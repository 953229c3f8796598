/*
 * Single-page menu with keyboard and mouse input. Setup draws the items, sizes the frame, places
 * the cursor and takes focus. Update moves the cursor with wrap-around, or to the row under the
 * mouse, and on select or cancel sets selectedIndex and drops focus. Items starting with '~' or
 * '|' are drawn in the disabled color; only '~' items refuse selection.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BuiSelect : Bui {
	[Header("ITEM")]
	public BuiItemCursor cursor;
	public BuiItemLabel itemLabel;
	public BuiItemFrame frame;
	public bool Fresize;
	public bool FresizeY;

	[Header("OPTION")]
	public string seMove = string.Empty;
	public string seSelect = string.Empty;
	public string seCancel = string.Empty;

	static string normalColor = "^0";
	static string disableColor = "^1";

	[Header("SIZE")]
	public int width = 10;
	public int height = 3;
	public int uiFontSizeWidth = 36;
	public int uiFontSizeHeight = 48;

	int itemSize;	// 項目数
	int index;	// 選択中項目のID
	[HideInInspector]
	public int selectedIndex;

	float waitTimer = 1;
	int cancelPos;
	bool FbuttonDownStart;	// 開始押しっぱで開始しないように
	bool cancelEnable = true;


	static int CharSize (char s) {
		return (s < 255) ? 1 : 2;
	}

	static int StringSize (string s) {
		// Returns display width in half-width units. '^' counts -1, so a ^ plus digit code costs
		// 0, and '~' and '|' cost 0. For example, "~はい" measures 4.
		int width = 0;
		foreach (char c in s) {
			switch (c) {
			case '^':
				width -= 2;
				break;
			case '~':
			case '|':
				width -= 1;
				break;
			}
			width += CharSize (c);
		}
		return width;
	}

	List<int> pageItem = new List<int>();
	List<int> disableItem = new List<int>();

	public void Setup (string[] _item, int _initPos, int _cancelPos, bool _cancelEnable = true) {
		itemSize = _item.Length;
		int maxfonts = 1;
		string str = string.Empty;
		disableItem.Clear ();
		for (int i = 0; i < itemSize; i++) {
			// The first character is read, so each item must be non-empty. Replace removes every
			// '~' in the item, not only the prefix.
			if (_item [i] [0] == '~') {
				string _str = _item [i].Replace ("~", string.Empty);
				disableItem.Add (i);
				str = str + disableColor + _str + normalColor + '\n';
			} else if (_item [i] [0] == '|') {
				string _str = _item [i].Replace ("|", string.Empty);
				str = str + disableColor + _str + normalColor + '\n';
			} else {
				str = str + _item [i] + '\n';
			}
			maxfonts = Mathf.Max (maxfonts, StringSize (_item [i]));
		}
		if (Fresize) {
			// maxfonts is in half-width units, so it is halved to cells, with one added for the
			// cursor column. For example, 4 units gives 3 cells, or 108 wide at 36.
			frame.Resize (uiFontSizeWidth*(maxfonts/2+1), uiFontSizeHeight*itemSize+1, 1);
		} else if (FresizeY) {
			frame.Resize (uiFontSizeWidth*(width+1), uiFontSizeHeight*itemSize+1, 1);
		}
		itemLabel.Setup (str);
		selectedIndex = _cancelPos;
		cancelPos = _cancelPos;
		index = _initPos;
		cursor.Locate (0, index);
		FocusOn ();
		waitTimer = -0.1f;
		// If the action button is already held when the menu opens, every frame returns early
		// until InputManager.select reports true.
		FbuttonDownStart = InputManager.act;
		cancelEnable = _cancelEnable;
	}

	// 選択中
	public int Index () {
		return index;
	}

	Camera cam;
	Vector3 oldMousePos;

	void Start () {
		Initialize ();
		cam = GameObject.Find ("uicam").GetComponent<Camera>();
		oldMousePos = Input.mousePosition;
		cursor.uiFontSizeHeight = uiFontSizeHeight;
		cursor.uiFontSizeWidth = uiFontSizeWidth;
	}

	void Update () {
		if (!isFocus)
			return;
		if (FbuttonDownStart) {
			if (InputManager.select) {
				FbuttonDownStart = false;
			} else {
				return;// 押しっぱなしなら操作で無視
			}
		}
		waitTimer += Time.deltaTime;
		if (waitTimer < BuiConfig.cursolWait)
			return;
		if (InputManager.select) {
			SoundManager.Se (seSelect);
			// A disabled item plays the select sound but leaves the menu open.
			if (disableItem.Contains(index)) {
				return;
			}
			FocusOff ();
			selectedIndex = index;
			return;
		}
		// Cancel returns the cancel position and is ignored when disabled.
		if (cancelEnable && InputManager.menu) {
			SoundManager.Se (seCancel);
			FocusOff ();
			selectedIndex = cancelPos;
			return;
		}

		int oldindex = index;
		if (InputManager.isDown) {
			index++;
			SoundManager.Se (seMove);
		} else if (InputManager.isUp) {
			// Adding itemSize - 1 then taking the modulo steps up with wrap-around. For example,
			// with 4 items, 0 becomes 3.
			index += itemSize - 1;
			SoundManager.Se (seMove);
		}
		index %= itemSize;

		Vector3 mousePos = Input.mousePosition;
		if (mousePos != oldMousePos) {
			// The mouse position goes through the uicam camera and is made relative to this panel,
			// then mapped to a row by the cursor. Rows outside the item range are ignored.
			int _index = cursor.PosToIndex (cam.ScreenToWorldPoint(mousePos)-gameObject.transform.position);
			if (_index < itemSize && _index >= 0) {
			index = _index;
			}
			oldMousePos = mousePos;
		}
		cursor.Locate (0, index);
		if (index != oldindex) {
			// A change of row from keys or mouse restarts the repeat delay.
			waitTimer = 0;
		}
	}

	void OnValidate() {
		if (frame) {
			frame.Resize (uiFontSizeWidth*(width+1), uiFontSizeHeight*height+1, 1);
		}
		if (itemLabel) {
			// The preview text starts one cell in, leaving the first column for the cursor.
			itemLabel.transform.localPosition = new Vector3 (uiFontSizeWidth+6, -4, 0);
			tk2dTextMesh tm = itemLabel.gameObject.GetComponent<tk2dTextMesh>();
			string hoga = "123456789012345678901234567890123456789012345678901234567890".Substring(0,width*2);
			for (int i = 2; i <= height; i++) {
				hoga = hoga + '\n' + i;
			}
			tm.text = hoga;
			tm.Commit ();
		}
	}
}
