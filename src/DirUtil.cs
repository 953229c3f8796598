/*
 * Static helpers that convert among eight-way directions, their four-way and horizontal
 * reductions, opposite directions and vectors.
 */
using UnityEngine;

public static class DirUtil {
	public static Dir8 Dir8ToDirH ( Dir8 d ) {
		switch (d) {
		case Dir8.Left:
		case Dir8.UpLeft:
		case Dir8.DownLeft:
			return Dir8.Left;
		case Dir8.Right:
		case Dir8.UpRight:
		case Dir8.DownRight:
			return Dir8.Right;
		}
		// Up, Down and Neutral have no horizontal part, so they map to Neutral.
		return Dir8.Neutral;
	}
	
	public static Dir8 Dir8ToDir4 ( Dir8 d ) {
		switch (d) {
		case Dir8.Left:
		case Dir8.UpLeft:
		case Dir8.DownLeft:
			return Dir8.Left;
		case Dir8.Right:
		case Dir8.UpRight:
		case Dir8.DownRight:
			return Dir8.Right;
		case Dir8.Up:
			return Dir8.Up;
		case Dir8.Down:
			return Dir8.Down;
		}
		return Dir8.Neutral;
	}

	public static Dir8 Reverse (Dir8 d) {
		switch (d) {
		case Dir8.DownLeft:
			return Dir8.UpRight;
		case Dir8.Left:
			return Dir8.Right;
		case Dir8.UpLeft:
			return Dir8.DownRight;
		case Dir8.DownRight:
			return Dir8.UpLeft;
		case Dir8.Right:
			return Dir8.Left;
		case Dir8.UpRight:
			return Dir8.DownLeft;
		case Dir8.Up:
			return Dir8.Down;
		case Dir8.Down:
			return Dir8.Up;
		}
		// Neutral has no opposite and maps to itself.
		return Dir8.Neutral;
	}
	public static Dir8 VecToDir4 (Vector3 v) {
		v.Normalize ();
		// Ties go horizontal, so (1,1) gives Right; a zero vector stays zero after Normalize and
		// also gives Right.
		if (Mathf.Abs (v.x) >= Mathf.Abs (v.y)) {
			if (v.x >= 0) {
				return Dir8.Right;
			} else {
				return Dir8.Left;
			}
		}
		if (v.y >= 0) {
			return Dir8.Up;
		} else {
			return Dir8.Down;
		}
	}
	public static Dir8 VecToHorizontal (Vector3 v) {
		v.Normalize ();
		// Only the sign of x matters; an x of exactly zero gives Neutral.
		if (v.x > 0) {
			return Dir8.Right;
		} else if (v.x < 0) {
			return Dir8.Left;
		}
		return Dir8.Neutral;
	}

	public static Vector3 DirToVector (Dir8 dir) {
		switch (dir) {
			case Dir8.Up: return Vector3.up;
			case Dir8.Down: return Vector3.down;
			case Dir8.Right: return Vector3.right;
			case Dir8.Left: return Vector3.left;
			// Diagonals are not normalized: DownLeft is (-1,-1,0), with a length of about 1.41.
			case Dir8.DownLeft: return Vector3.down+Vector3.left;
			case Dir8.DownRight: return Vector3.down+Vector3.right;
			case Dir8.UpLeft: return Vector3.up+Vector3.left;
			case Dir8.UpRight: return Vector3.up+Vector3.right;
		}
		// Neutral gives the zero vector.
		return Vector3.zero;
	}
}
