/*
 * Holds the window components the scenario uses. Message, Select and Picture point a slot at the
 * descendant with that name, which must exist; if it lacks the component, the slot becomes null.
 */
using UnityEngine;

/// <summary>
/// 現在のウィンドウ。@frame で同名の子ウィンドウに切り替える
/// </summary>
public class UIController : MonoBehaviour {
	public BuiMessage message;
	public BuiSelect select;
	public BuiPicture picture;
	public BuiDice dice;
	public BuiDissolve dissolve;

	public void Message (string n) {
		message = transform.FindR (n).GetComponent<BuiMessage> ();
	}

	public void Select (string n) {
		select = transform.FindR (n).GetComponent<BuiSelect> ();
	}

	public void Picture (string n) {
		picture = transform.FindR (n).GetComponent<BuiPicture> ();
	}
}
