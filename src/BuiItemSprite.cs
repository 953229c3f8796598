/*
 * A tk2d sprite that acts as a UI cursor. It follows the BuiItem color each frame, plays named
 * clips, and is placed on a grid of UI-font cells measured from its starting spot.
 */
using UnityEngine;

/**
 * BuiItemSprite
 */
[RequireComponent(typeof(tk2dSprite))]
[RequireComponent(typeof(tk2dSpriteAnimator))]
[AddComponentMenu("BUI/BuiItemCursol")]
public class BuiItemSprite : BuiItem
{
	tk2dSprite	sprite;
	tk2dSpriteAnimator	anim;
	
	Vector3	initPos;
	
	bool Ffocus;
	
	public bool	Fanim;
	
	void Start()
	{
		// Components are fetched in Start rather than Awake, so Locate, Play and Update rely on
		// Start having run.
		sprite = GetComponent<tk2dSprite>();
		sprite.color = Initialize(sprite.color);
		anim = GetComponent<tk2dSpriteAnimator>();
		
		// Locate measures from this local position, so repeated calls don't add up.
		initPos = transform.localPosition;
	}
	
	public	void	Focus(bool f)
	{
		Ffocus = f;
	}
	
	public	void	Locate(int x, int y)
	{
		// x counts font cells to the right and y counts rows downward; Locate(2, 1) moves two
		// uiFontSizeWidth to the right of the start and one uiFontSizeHeight below it.
		Vector3	p = initPos + new Vector3(x * BuiConfig.uiFontSizeWidth, -y * BuiConfig.uiFontSizeHeight, 0f);
		transform.localPosition = p;
	}
	
	public void Play(string n)
	{
		anim.Play(n);
	}
	
	void Update()
	{
		sprite.color = color;
	}
}
