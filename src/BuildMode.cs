/*
 * Each frame, plays the build0, build1 or build2 clip to match the linked builder's buildMode; any
 * other value leaves the current clip as it is.
 */
using UnityEngine;

/**
 * BuildMode
 */
public class BuildMode : BuMonoBehaviour {
	
	tk2dSpriteAnimator	anim;
	
	public	PlayerBlockBuilder	pc;

	// Use this for initialization
	void Awake ()
	{
		anim = GetComponent<tk2dSpriteAnimator>();
	}
	
	void Update () {
		switch (pc.buildMode) {
		case 0:	anim.Play("build0");	break;
		case 1:	anim.Play("build1");	break;
		case 2:	anim.Play("build2");	break;
		}
	}
}
