/*
 * Setup starts a single BuJumpBy action lasting a random 3 to 6 seconds.
 */
using UnityEngine;

/**
 * BatController
 */
public class BatController : BuAction {
	void Start()
	{
	}
	
	public	void	Setup()
	{
		// The jump target is a random x in -200..200 with y fixed at 200; dx is a random value
		// between -40 and -10 passed as the third argument.
		float	x = Random.Range(-200f, 200f);
		float	dx = Random.Range(-40f, -10f);
		float	t = Random.Range(3f, 6f);
		BuSequence seq1 = new BuSequence();
		seq1.Add(new BuJumpBy(t, new Vector3(x, 200), dx));
		BuActionRun(seq1);
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
