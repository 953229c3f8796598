/*
 * Each frame, moves a background by a fraction of the camera offset plus a steady drift, wraps it
 * by width or height, and adds its starting position.
 */
using UnityEngine;

public class PanoramaController : MonoBehaviour {
	CameraController cam;
	public float width;
	public float height;
	public float dx = 0.5f;
	public float dy = 0.5f;
	public bool Fvertical;
	public bool Fholizontal = true;
	public float scrollX;
	public float scrollY;
	float sx;
	float sy;
	Vector3 initOffset;

	void Start(){
		cam = FindObjectOfType<CameraController> ();
		initOffset = transform.position;
	}

	void Update(){
		Vector3 v = Vector3.zero;
		Vector3 v2 = cam.Offset ();
		if (Fholizontal) {
			sx += scrollX * Time.deltaTime;
			v.x = v2.x * dx + sx;
			// Float % keeps the sign: an offset of 10 at factor 0.5 plus drift 3 gives 8, which
			// wraps to 0 for width 8, while negative sums stay negative.
			v.x %= width;
		}
		if (Fvertical) {
			sy += scrollY * Time.deltaTime;
			v.y = v2.y * dy + sy;
			v.y %= height;
		}
		transform.position = v + initOffset;
	}
}
