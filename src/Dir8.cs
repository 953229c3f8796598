using UnityEngine;

public enum Dir8 {
	/// <summary>
	/// Neutral is zero, so a default Dir8 means no direction.
	/// </summary>
	Neutral, 
	Up,//          up
	Down,//      down
	Right, //    right
	Left,//     left
	UpRight,//  upRight
	UpLeft,// upLeft
	DownRight, // downRight
	DownLeft, // downLeft
}
