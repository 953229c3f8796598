/*
 * Waits one frame after start, then calls Setup twice in a row on the assigned BuiMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class mes1 : MonoBehaviour {
	public BuiMessage mes;
	IEnumerator Start () {
		yield return null;
		mes.Setup ("あいうえお|かきくけこ");
		mes.Setup ("さしすせそ");

	}
	
	void Update () {
	
	}
}
