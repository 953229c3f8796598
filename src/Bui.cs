/*
 * Base class for the UI panels: it gathers its child BuiItem components and fades them together
 * while tracking two flags. isVisible records the last fade direction requested. isFocus marks a
 * panel as busy: subclasses set it when they start work and clear it when they finish, so callers
 * can wait for it to drop. Show, Hide, VisibleToggle and FocusOn all use BuiConfig.fadeTime and
 * only start a fade when isVisible says one is needed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// UIの親
public class Bui : BuAction {
	[HideInInspector]
	public bool isFocus;
	[HideInInspector]
	public bool isVisible;
	[HideInInspector]
	public List<BuiItem> guiItems;

	public Bui () {
	}

	public virtual void Initialize () {
		// Collects BuiItem components on this object and its children; subclasses call this from
		// Start so the fade methods have items to drive.
		BuiItem[] items = GetComponentsInChildren<BuiItem> ();
		foreach (BuiItem item in items) {
			AddItem (item);
		}
	}

	public virtual void Terminate () {
		StartCoroutine ("_Terminate");
	}
	IEnumerator _Terminate () {
		// The fade starts at once, but focus stays set until fadeTime has passed, so anything
		// waiting on isFocus waits for the fade-out to finish.
		FadeOut (BuiConfig.fadeTime);
		yield return Sleep2 (BuiConfig.fadeTime);
		isFocus = false;
	}

	public void FocusOn () {
		if (!isVisible) {
			FadeIn (BuiConfig.fadeTime);
		}
		isFocus = true;
	}

	public void FocusOff () {
		isFocus = false;
	}

	public virtual void FadeOut (float dt) {
		// The flag is cleared before the item fades have run; each item fades on its own
		// coroutine.
		isVisible = false;
		foreach (BuiItem item in guiItems) {
			// Null entries are skipped, which also covers items whose objects have been destroyed.
			if (item != null) {
				item.FadeOut (dt);
			}
		}
	}

	public virtual void FadeIn (float dt) {
		foreach (BuiItem item in guiItems) {
			if (item != null) {
				item.FadeIn (dt);
			}
		}
		isVisible = true;
	}

	public void AddItem (BuiItem item) {
		guiItems.Add (item);
	}

	public void DelItem (BuiItem item) {
		guiItems.Remove (item);
	}

	public void Show () {
		if (!isVisible) {
			FadeIn (BuiConfig.fadeTime);
		}
	}

	public void Hide () {
		if (isVisible) {
			FadeOut (BuiConfig.fadeTime);
		}
	}

	public void VisibleToggle () {
		if (isVisible) {
			FadeOut (BuiConfig.fadeTime);
		} else {
			FadeIn (BuiConfig.fadeTime);
		}
	}
}
