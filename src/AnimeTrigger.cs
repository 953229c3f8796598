/*
 * Plays the enterAnime clip when HitEnter is called and the clip named clear when HitExit is
 * called; both calls do nothing while enterAnime is empty.
 */
using UnityEngine;

/**
 * AnimeTrigger
 */
public class AnimeTrigger : MonoBehaviour
{
	tk2dSprite	sprite;
	tk2dSpriteAnimator	anim;
	
	public string enterAnime = string.Empty;
	
	void	Awake()
	{
		sprite = GetComponent<tk2dSprite>();
		anim = GetComponent<tk2dSpriteAnimator>();
	}
	
	public	void	HitEnter()
	{
		if (enterAnime != string.Empty) {
			anim.Play(enterAnime);
		}
	}
	
	public	void	HitExit()
	{
		if (enterAnime != string.Empty) {
			anim.Play("clear");
		}
	}
}
