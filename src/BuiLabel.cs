/*
 * Single-text panel: Setup writes the text and fades the panel in. In the editor it fills the
 * label with a sample so the frame size can be judged.
 */
using UnityEngine;

public class BuiLabel : Bui {
	[Header("ITEM")]
	public BuiItemLabel label;
	public BuiItemFrame frame;

	[Header("SIZE")]
	public int width = 10;
	public int height = 1;

	void Start () {
		Initialize ();
	}

	public void Setup (string n) {
		label.Setup (n);
		Show ();
	}

	void OnValidate () {
		if (label) {
			label.transform.localPosition = new Vector3 (6, -4, 0);
			tk2dTextMesh tm = label.gameObject.GetComponent<tk2dTextMesh>();
			// The preview is width*2 half-width digits, with one row number per extra line. For
			// example, width 3 and height 2 gives "123456\n2". The 60-character source limits
			// width to 30.
			string hoga = "123456789012345678901234567890123456789012345678901234567890".Substring(0,width*2);
			for (int i = 2; i <= height; i++) {
				hoga = hoga + '\n' + i;
			}
			tm.text = hoga;
			tm.Commit ();
		}
		if (frame) {
			frame.ResizeByUifont (width, height);
		}
	}
}
