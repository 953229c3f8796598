/*
 * Animates two dice sprites to fixed results. Setup must run first: it clears both face lists,
 * picks a random starting face for each die and shows the panel. Roll then adds eight more faces
 * to each list, ending on the requested values, and _Roll plays the nine faces with growing delays
 * so the dice seem to slow down. Faces are stored from 0 to 5 and shown as the animation clips
 * dice_1 to dice_6.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuiDice : Bui {
	[Header("ITEM")]
	public BuiItemSprite diceA;
	public BuiItemSprite diceB;

	List<int> da = new List<int>();
	List<int> db = new List<int>();

	void Start () {
		Initialize ();

	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the starting faces are 0..5.
	/// </summary>
	public void Setup () {
		da.Clear ();
		db.Clear ();
		int a = 0;
		int b = 0;
		a = Random.Range (0, 6);
		da.Add (a);
		b = Random.Range (0, 6);
		db.Add (b);
		diceA.Play ("dice_" + (a + 1));
		diceB.Play ("dice_" + (b + 1));
		Show ();
	}

	public void Roll (int a, int b) {
		// Rolling starts from the face Setup stored at index 0, so the lists must not be empty.
		int na = da [0];
		int nb = db [0];

		for (int i = 1; i < 7; i++) {
			// Each step moves 1 to 3 faces forward, modulo 6, so two frames in a row never show
			// the same face.
			na += Random.Range (1, 4);
			na %= 6;
			da.Add (na);
			nb += Random.Range (1, 4);
			nb %= 6;
			db.Add (nb);
		}
		// Requested results are 1 to 6; decrementing turns them into the 0 to 5 face indices.
		a--;
		b--;
		// The second-to-last face is nudged away from the result, so the final frame always
		// changes. For example, na 3 with a 3 becomes 4.
		na += Random.Range (1, 3);
		na %= 6;
		if (na == a) {
			na++;
		}
		na %= 6;
		da.Add (na);
		nb += Random.Range (1, 3);
		nb %= 6;
		if (nb == b) {
			nb++;
		}
		nb %= 6;
		db.Add (nb);
		// Each list now holds nine faces: the start, six tumbling faces, the nudged face and the
		// result. These are indices 0 to 8, which _Roll reads.
		da.Add (a);
		db.Add (b);
		for (int i = 0; i < 9; i++) {
			Debug.Log ("a:" + da [i] + "   b:" + db [i]);
		}
		StartCoroutine (_Roll ());
	}

	IEnumerator _Roll () {
		SoundManager.Se ("dice");

		yield return Sleep2 (0.05f);
		// The first five faces flip at 0.065 s each. The last four wait 0.1, 0.15 and 0.2 s, so
		// the roll slows before the result.
		for (int i = 0; i < 5; i++) {
			diceA.Play ("dice_" + (da [i]+1));
			diceB.Play ("dice_" + (db [i]+1));
			yield return Sleep2 (0.065f);
		}
		diceA.Play ("dice_" + (da [5]+1));
		diceB.Play ("dice_" + (db [5]+1));
		yield return Sleep2 (0.100f);
		diceA.Play ("dice_" + (da [6]+1));
		diceB.Play ("dice_" + (db [6]+1));
		yield return Sleep2 (0.150f);
		diceA.Play ("dice_" + (da [7]+1));
		diceB.Play ("dice_" + (db [7]+1));
		yield return Sleep2 (0.200f);
		diceA.Play ("dice_" + (da [8]+1));
		diceB.Play ("dice_" + (db [8]+1));
		yield return Sleep2 (0);
	}
}
