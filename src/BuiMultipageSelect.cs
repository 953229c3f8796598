/*
 * Paged menu. The items are split into pages of itemParPage rows, and index is the row within the
 * current page. Up and Down wrap across pages, while Left and Right change page and clamp the row.
 * Select or cancel drops focus and remembers the position, so the next Setup reopens on the same
 * page and row. selectedIndex is absolute and keeps the cancel value unless an item is selected.
 */
using UnityEngine;
using System;

public class BuiMultipageSelect : Bui {
	public bool Fresize;
	public int itemParPage = 3;
	public int page;
	string[] item;
	int pageSize;

	public BuiItemCursor cursor;
	public BuiItemLabel itemLabel;
	public BuiItemFrame frame;

	int itemSize;
	int index;
	int oldIndex;

	public int selectedIndex;
	bool FbuttonDownStart;
	float waitTimer = 1;

	public BuiItemTextCursol pageCursol;

	void SetItem () {
		string itm = string.Empty;
		// Lists only the current page's items; the last page may hold fewer rows.
		for (int i=itemParPage*page; i<Mathf.Min (itemSize,itemParPage*(page+1)); i++) {
			itm = itm + item [i] + '\n';
		}
		itemLabel.Setup (itm);
		pageCursol.Setup("PAGE "+(page+1)+"/"+pageSize);
	}

	public void Setup (string[] _item, int _initPos, int _cancelPos) {
		itemSize = _item.Length;
		// Ceiling division: for example, 7 items at 3 per page gives 6 / 3 + 1 = 3 pages.
		pageSize = (itemSize - 1) / itemParPage + 1;
		item = _item;
		Debug.Log ("[SelectGui]" + _item);
		if (Fresize) {
			int maxfonts = 1;
			for (int i = 0; i < itemSize; i++) {
				maxfonts = Mathf.Max (maxfonts, _item[i].Length);
			}
			// The frame is the longest item plus one cell wide. It is the visible rows plus four
			// tall, with room for the page line under the items.
			frame.ResizeByUifont (maxfonts+1, Mathf.Min(itemSize, itemParPage)+4);	// ページ数表示用
			pageCursol.Locate (0, itemParPage+1);
		}
		selectedIndex = _cancelPos;
		// oldIndex is -1 only before the first choice, since Start sets it. After that, the last
		// position is reused, clamped to the new item count.
		if (oldIndex == -1) {
			index = _initPos;
		} else {
			if (oldIndex >= itemSize) {
				oldIndex = itemSize - 1;
			}
			index = Mathf.Max (0, oldIndex);
		}
		// An absolute position is split into page and row. For example, 5 at 3 per page gives page
		// 1, row 2.
		page = index / itemParPage;
		index = index % itemParPage;
		SetItem ();
		FocusOn ();
		// Starting below zero adds a short delay before the first input counts.
		waitTimer = -0.1f;
		// If the action button is already held when the menu opens, every frame returns early
		// until InputManager.select reports true.
		FbuttonDownStart = InputManager.act;
		cursor.Locate (0, index);
	}

	public int Index () {
		return index + page * itemParPage;
	}

	void Start () {
		Initialize ();
		oldIndex = -1;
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
		// Input is read only after the repeat delay; the timer is reset to 0 after each move.
		if (waitTimer < BuiConfig.cursolWait)
			return;
		if (InputManager.select) {
			SoundManager.Se ("cursor");
			FocusOff ();
			selectedIndex = index+page*itemParPage;
			oldIndex = selectedIndex;
			return;
		}
		if (InputManager.menu) {
			SoundManager.Se ("cursor");
			FocusOff ();
			// Cancel keeps the position, page included, and leaves selectedIndex at the cancel value.
			oldIndex = index+page*itemParPage;
			return;
		}

		bool moved = false;
		Dir8 d = InputManager.dir4;
		if (d == Dir8.Down) {
			index++;
			SoundManager.Se ("cursor");
			// Moving past the last row of this page goes to row 0 of the next page. For example,
			// with 7 items at 3 per page, page 2 has one row, so Down from row 0 wraps to page 0.
			if (index >= Mathf.Min (itemSize-page*itemParPage, itemParPage)) {
				index = 0;
				page++;
				page %= pageSize;
				SetItem ();
			}
			moved = true;
		}

		if (d == Dir8.Up) {
			index--;
			SoundManager.Se ("cursor");
			if (index < 0) {
				// Adding pageSize - 1 modulo pageSize steps back one page with wrap-around. From
				// page 0 of 3 this lands on page 2, and the row is set to that page's last row.
				page += pageSize-1;
				page %= pageSize;
				index = Mathf.Max(0,Mathf.Min (itemSize-page*itemParPage,itemParPage)-1);
				SetItem ();
			}
			moved = true;
		}

		if (d == Dir8.Right) {
			SoundManager.Se ("cursor");
			page++;
			page %= pageSize;
			// The row is clamped to the rows on the new page, and never below 0.
			index = Mathf.Min (index, itemSize-page*itemParPage-1);
			index = Mathf.Max (index, 0);
			SetItem ();
			moved = true;
		}

		if (d == Dir8.Left) {
			SoundManager.Se ("cursor");
			page += pageSize-1;
			page %= pageSize;
			index = Mathf.Min (index, itemSize-page*itemParPage-1);
			index = Mathf.Max (index, 0);
			SetItem ();
			moved = true;
		}

		cursor.Locate (0, index);
		if (moved) {
			waitTimer = 0;
		}
	}
}
