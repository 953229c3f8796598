using UnityEngine;

public class BuiDissolve : Bui {
	static public float dissolveTime = 1;

	[Header("ITEM")]
	public BuiItemFrame frame;

	[Header("SIZE")]
	public int width = 10;
	public int height = 1;

	void Start () {
		Initialize ();
	}

	/// <summary>
	/// The argument is ignored; this only shows the frame.
	/// </summary>
	public void Setup (string n) {
		Show ();
	}

	void OnValidate () {
		if (frame) {
			frame.ResizeByUifont (width, height);
		}
	}
}
