/*
 * Pans the camera one screen per call, 320 units sideways or 160 vertically, over moveTime seconds
 * using a BuMoveBy action. LateUpdate aligns the result by 1 every frame.
 */
using UnityEngine;

public class CameraTopSingle : BuAction
{
	public	float	moveTime = 0.4f;
	
	/// <summary>
	/// Each call builds and runs a new one-step sequence; the movement is relative to wherever the
	/// camera is.
	/// </summary>
	public	void	CameraR() { BuSequence seq = new BuSequence();  seq.Add(new BuMoveBy(moveTime, Vector3.right * 320)); BuActionRun(seq); }
	public	void	CameraL() { BuSequence seq = new BuSequence();  seq.Add(new BuMoveBy(moveTime, Vector3.left * 320)); BuActionRun(seq);  }
	public	void	CameraU() { BuSequence seq = new BuSequence();  seq.Add(new BuMoveBy(moveTime, Vector3.up * 160)); BuActionRun(seq); }
	public	void	CameraD() { BuSequence seq = new BuSequence();  seq.Add(new BuMoveBy(moveTime, Vector3.down * 160)); BuActionRun(seq); }
	
	void	LateUpdate()
	{
		transform.Align(1f);
	}
}
