/*
 * Draws editor gizmos for a screen-sized guide centred on the object: a faint yellow grid with
 * brighter lines every five cells, plus an optional red frame. The center flag chooses whether the
 * grid starts at the middle or at the upper-left corner. Sizes are in world units, and halves use
 * integer division, so an odd width of 321 gives a half-width of 160.
 */
using UnityEngine;

/**
 * BuiGuide
 */
public class BuiGuide : MonoBehaviour
{
	public bool	Factive = true;
	
	public int width = 320;
	public int height = 180;
	public int grid = 8;
	
	public	bool center = true;
	public	bool frame = true;
	
	/// <summary>
	/// Grid lines spread outward from the centre, so one line always passes through it. The loop
	/// named y steps horizontal offsets and draws vertical lines, and the loop named x draws
	/// horizontal ones. With width 320, height 180 and grid 8, vertical lines fall at 0, ±8 … ±160,
	/// and horizontal lines at 0, ±8 … ±88; the edge at ±90 comes only from the frame.
	/// </summary>
	void DrawCenter()
	{
		Vector3	c = transform.position;
		c.z = 0.0f;
		
		int halfw = width / 2;
		int halfh = height / 2;
		
		Gizmos.color = new Color(1.0f, 1.0f, 0.0f, 0.3f);
		
		for (int y = 0; y <= halfw; y += grid) {
			Gizmos.DrawLine(new Vector3(y, -halfh, 0) + c, new Vector3(y, halfh, 0) + c);
			Gizmos.DrawLine(new Vector3(-y, -halfh, 0) + c, new Vector3(-y, halfh, 0) + c);
		}
		for (int x = 0; x <= halfh; x += grid) {
			Gizmos.DrawLine(new Vector3(-halfw, x, 0) + c, new Vector3(halfw, x, 0) + c);
			Gizmos.DrawLine(new Vector3(-halfw, -x, 0) + c, new Vector3(halfw, -x, 0) + c);
	    }
	    
		Gizmos.color = new Color(1.0f, 1.0f, 0.0f, 0.5f);
		
		// A second pass draws brighter lines every five cells: 0, ±40 … ±160 for the example
		// above.
		for (int y = 0; y <= halfw; y += grid * 5) {
			Gizmos.DrawLine(new Vector3(y, -halfh, 0) + c, new Vector3(y, halfh, 0) + c);
			Gizmos.DrawLine(new Vector3(-y, -halfh, 0) + c, new Vector3(-y, halfh, 0) + c);
		}
		for (int x = 0; x <= halfh; x += grid * 5) {
			Gizmos.DrawLine(new Vector3(-halfw, x, 0) + c, new Vector3(halfw, x, 0) + c);
			Gizmos.DrawLine(new Vector3(-halfw, -x, 0) + c, new Vector3(halfw, -x, 0) + c);
		}
	}

	/// <summary>
	/// Anchors the grid at the upper-left corner: vertical lines run rightward from the left edge
	/// and horizontal lines run downward from the top edge.
	/// </summary>
	void DrawUL()
	{
		Vector3	c = transform.position;
		c.z = 0.0f;
		
		int halfw = width / 2;
		int halfh = height / 2;
		
		Gizmos.color = new Color(1.0f, 1.0f, 0.0f, 0.3f);
		
		for (int y = -halfw; y <= halfw; y += grid) {
			Gizmos.DrawLine(new Vector3(y, -halfh, 0) + c, new Vector3(y, halfh, 0) + c);
		}
		// With height 180 and grid 8, rows fall at 90, 82 … -86, so the last row lands short of
		// the bottom edge whenever the height is not a multiple of the grid.
		for (int x = halfh; x >= -halfh; x -= grid) {
			Gizmos.DrawLine(new Vector3(-halfw, x, 0) + c, new Vector3(halfw, x, 0) + c);
	    }
		
		Gizmos.color = new Color(1.0f, 1.0f, 0.0f, 0.5f);
		
		for (int y = -halfw; y <= halfw; y += grid * 5) {
			Gizmos.DrawLine(new Vector3(y, -halfh, 0) + c, new Vector3(y, halfh, 0) + c);
		}
		for (int x = halfh; x >= -halfh; x -= grid * 5) {
			Gizmos.DrawLine(new Vector3(-halfw, x, 0) + c, new Vector3(halfw, x, 0) + c);
		}
	}
	
	/// <summary>
	/// Draws the full width-by-height rectangle, centred on the object, in red.
	/// </summary>
	void DrawFrame()
	{
		Vector3	c = transform.position;
		c.z = 0.0f;
		
		int halfw = width / 2;
		int halfh = height / 2;
		
		Gizmos.color = new Color(1.0f, 0.0f, 0.0f, 0.5f);
		
		Gizmos.DrawLine(new Vector3(-halfw, -halfh, 0) + c, new Vector3(halfw, -halfh, 0) + c);
		Gizmos.DrawLine(new Vector3(-halfw, halfh, 0) + c, new Vector3(halfw, halfh, 0) + c);
		Gizmos.DrawLine(new Vector3(-halfw, halfh, 0) + c, new Vector3(-halfw, -halfh, 0) + c);
		Gizmos.DrawLine(new Vector3(halfw, halfh, 0) + c, new Vector3(halfw, -halfh, 0) + c);
	}

	/// <summary>
	/// OnDrawGizmos draws whether or not the object is selected; Factive turns the whole guide off.
	/// </summary>
	void OnDrawGizmos()
	{
		if (!Factive)	return;
		
		if (center) {
			DrawCenter();
		}
		else {
			DrawUL();
		}
		
		if (frame) {
			DrawFrame();
		}
	}
}
