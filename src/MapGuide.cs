/*
 * While Factive is set, draws a reference grid in the Scene view with gizmos. Red lines mark every
 * grid step, and with center on, magenta lines run halfway between them. The grid is offset from
 * the object's position.
 */
using UnityEngine;

public class MapGuide : MonoBehaviour {
	public bool Factive = true;
	public int width = 1024;
	public int height = 1024;
	public int offsetX = -4;
	public int offsetY = -4;
	public int gridX = 320;
	public int gridY = 160;

	public bool center = true;
	public bool frame = true;
	
	void DrawUL () {
		Vector3 p = this.transform.position;
		p.z=0;
		int right = width + this.offsetX;
		int bottom = height + this.offsetY;
		// vertical
		Gizmos.color = new Color ( 1f, 0f, 0f, 0.7f );
		// Requires gridX and gridY above zero. With the defaults, x runs -4, 316, 636, 956; the
		// next step, 1276, passes right at 1020, so no line sits on that edge.
		for (int x=offsetX; x<=right;x+=gridX){
			Gizmos.DrawLine (new Vector3 ( x, offsetY, 0 )+p, new Vector3 ( x, bottom, 0 )+p);
		}
		for (int y=offsetY; y<=bottom;y+=gridY){
			Gizmos.DrawLine (new Vector3 ( offsetX, y, 0 )+p, new Vector3 ( right, y, 0 )+p);
		}
		if ( center ) {
			Gizmos.color = new Color ( 1f, 0f, 1f, 0.7f );
			for (int x=offsetX+gridX/2; x<=right;x+=gridX){
				Gizmos.DrawLine (new Vector3 ( x, offsetY, 0 )+p, new Vector3 ( x, bottom, 0 )+p);
			}
			for (int y=offsetY+gridY/2; y<=bottom;y+=gridY){
				Gizmos.DrawLine (new Vector3 ( offsetX, y, 0 )+p, new Vector3 ( right, y, 0 )+p);
			}
		}
	}

	void OnDrawGizmos(){
		if (!Factive) {
			return;
		}
		DrawUL ();
	}
}
