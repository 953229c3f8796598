using UnityEngine;

public static class TransformExtension {
	/// <summary>
	/// x と y を grid の倍数に揃える
	/// </summary>
	public static void Align (this Transform t, float grid) {
		Vector3 p = t.position;
		p.x = Mathf.Round (p.x / grid) * grid;
		p.y = Mathf.Round (p.y / grid) * grid;
		t.position = p;
	}

	/// <summary>
	/// 子孫から名前で探す。見つからなければ null
	/// </summary>
	public static Transform FindR (this Transform t, string n) {
		foreach (Transform c in t) {
			if (c.name == n) return c;
			Transform r = c.FindR (n);
			if (r != null) return r;
		}
		return null;
	}
}
