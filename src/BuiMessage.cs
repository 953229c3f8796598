/*
 * Message window that types text out one character at a time. Setup parses the markup into log
 * lines, then reveals either the new lines in a scrolling window of height lines or everything as
 * one page. OutputFinish then waits for a click, a skip or the autoskip timer before dropping
 * focus, which is the signal that the message is done. Lines accumulate in log, which is trimmed
 * to 100 entries.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

// コンテキスト専用
public class BuiMessage : Bui {
	[Header("ITEM")]
	public BuiItemLabel label;
	public BuiItemCursor cursor;
	public BuiItemFrame frame;

	[Header("SIZE")]
	public int width = 10;
	public int height = 5;
	public int uiFontSizeWidth = 36;
	public int uiFontSizeHeight = 48;

	[Header("OPTION")]
	public bool isClickable = true;
	public bool isWaitable = true;
	public PageType pagetype;
	/// <summary>
	/// Set by a '~' in the text; the message then ends without waiting for input.
	/// </summary>
	bool isClickSkipByMessage;

	/// <summary>
	/// Characters that may not begin a line; a wrap is delayed so they stay at the end of the
	/// current line.
	/// </summary>
	const string kinsoku = "。、？」】』";

	public enum PageType {
		scroll,
		page
	}

	StringBuilder textAll = new StringBuilder (512);
	List<string> log = new List<string> ();
	/// <summary>
	/// Index of the first log line that belongs to the current message.
	/// </summary>
	int lastLogCount = 0;

	float wait = 0.1f;

	public void Clear () {
		SetText (string.Empty);
		FocusOff ();
	}

	public void Setup (string t) {
		FocusOn ();
		ParseMessage (t);
		// No delay per character when waiting is turned off or the game state allows skipping the
		// message.
		wait = (!isWaitable || GameState.Instance.isMessageSkippable)?0:BuiConfig.messageWait;
		if (pagetype == PageType.scroll) {
			StartCoroutine ("OutputScroll");
		} else {
			SetText (string.Empty);
			StartCoroutine ("OutputPage");
		}
	}

	void SetText (string t) {
		label.Setup (t);
	}

	static int CharSize (char s) {
		// Width in half-width units: characters below 255 count 1 and all others count 2.
		return (s < 255) ? 1 : 2;
	}

	/// <summary>
	/// Counts characters with every ^ plus digit color code removed.
	/// </summary>
	static int MessageLength (string s) {
		System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex (@"\^\d");
		string _s = re.Replace (s, string.Empty);
		return _s.Length;
	}

	void ParseMessage (string text) {
		// 永すぎるログは削る
		if (log.Count > 100) {
			log.RemoveRange (0, log.Count - 100);
		}

		lastLogCount = log.Count;
		textAll.Length = 0;
		isClickSkipByMessage = false;
		// The first character is read here, so the text must not be empty. Text opening with a
		// quote or a parenthesis gets a full-width space at the start of each wrapped line.
		string kome = (text [0] == '「' || text [0] == '（') ? "　" : string.Empty;
		string color = "^0";// 表示色
		int wordcount = 0;// 字数
		for (int i = 0; i < text.Length; i++) {
			char c = text [i];
			if (c == '^') {
				// A '^' and the character after it form a color code. The code is copied into the
				// text and reapplied at the start of every new line, so the color carries across
				// breaks.
				color = text.Substring (i, 2);
				i++;
				textAll.Append (color);
				continue;
			}

			// A '|' forces a line break and closes the current log line.
			if (c == '|') {
				wordcount = 0;
				textAll.Append ('\n');
				log.Add (textAll.ToString());
				textAll.Length = 0;
				textAll.Append (color);
				continue;
			}

			if (c == '~') {
				isClickSkipByMessage = true;
				continue;
			}

			// 自動改行実装
			if (wordcount >= width) {
				if (kinsoku.IndexOf (c) == -1) {
					// An indented line already holds the two-unit space.
					wordcount = kome.Length*2;
					textAll.Append ('\n');
					log.Add (textAll.ToString());
					textAll.Length = 0;
					textAll.Append (color);
					textAll.Append (kome);
				}
			}
			textAll.Append (c);
			wordcount += CharSize (c);
		}

		textAll.Append ('\n');
		log.Add (textAll.ToString());
	}

	IEnumerator OutputScroll () {
		while (lastLogCount < log.Count) {
			string message = string.Empty;
			for (int i = Mathf.Min (lastLogCount+1, height); i > 0; i--) {
				message = message + log [lastLogCount+1-i];
			}
			// Reveals only the newest line, starting from the full text of the earlier lines.
			for (int j = message.Length-log[lastLogCount].Length;j <= message.Length; j++) {
				while (!isVisible) yield return Sleep2 (0);
				SetText (message.Substring (0, j));
				if (GameState.isSkip || wait <= 0) {
					// When skipping, each step is still drawn but the loop never yields, so the
					// line appears in one frame.
					continue;
				}
				yield return Sleep2 (wait);
			}
			lastLogCount++;
		}
		// Autoskip waits 0.1 s per character of the last line plus 1 s. For example, a
		// 20-character line waits 3 s.
		yield return OutputFinish (log [lastLogCount-1].Length*0.1f+1);
	}

	IEnumerator OutputPage () {
		string message = string.Empty;
		for (int i = lastLogCount; i < log.Count; i++) {
			message = message + log [i];
		}
		for (int j = 1;j <= message.Length; j++) {
			while (!isVisible) yield return Sleep2 (0);
			SetText (message.Substring (0, j));
			if (GameState.isSkip || wait <= 0) {
				continue;
			}
			yield return Sleep2 (wait);
		}
		yield return OutputFinish (message.Length*0.1f+1);
	}

	IEnumerator OutputFinish (float autoskipTimer) {
		while (true) {
			while (!isVisible) yield return Sleep2 (0);
			// Unclickable windows and messages marked with '~' finish at once.
			if (!isClickable || isClickSkipByMessage) {
				break;
			}
			if (GameState.isSkip || GameState.Instance.isMessageSkippable) {
				// In skip mode the window waits three frames' worth of time before closing.
				yield return Sleep2 (Time.deltaTime * 3);
				break;
			}
			if (InputManager.select) {
				break;
			}
			if (GameState.isAutoskip) {
				autoskipTimer -= Time.deltaTime;
				if (autoskipTimer < 0) {
					break;
				}
			}
			yield return Sleep2 (0);
		}
		FocusOff ();
	}

	void Start () {
		Initialize ();
		cursor = gameObject.GetComponentInChildren<BuiItemCursor>();
		// Two half-width units of the inner width are held back from wrapping.
		width -= 2;
	}

	void Update () {
		// While focused and the game is waiting, the window follows the hide flag.
		if (isFocus && GameState.IsWait () && GameState.isMessageHide) {
			Hide ();
		} else if (isFocus && GameState.IsWait () && !GameState.isMessageHide) {
			Show ();
		}
		// The cursor animates only while the window holds focus, that is, while it waits for
		// input.
		cursor.Focus (isFocus);
	}
}
