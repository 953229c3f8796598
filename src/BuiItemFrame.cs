using UnityEngine;

/**
 * BuiItemFrame
 */
[RequireComponent(typeof(tk2dSlicedSprite))]
[AddComponentMenu("BUI/BuiItemFrame")]
public class BuiItemFrame : BuiItem
{
	tk2dSlicedSprite	sprite;
	
	Vector2	initSize;
	
	public	bool	resizableForBigger;
	
	void Awake()
	{
		sprite = GetComponent<tk2dSlicedSprite>();
		
		// Initialize gets the sprite's own color, and its result is written back before Update
		// starts copying color every frame.
		sprite.color = Initialize(sprite.color);
		
		initSize = sprite.dimensions;
	}
	
	void Update()
	{
		sprite.color = color;
	}
	
	void	_Resize(Vector2 d)
	{
		// When set, the frame can only grow past the size it had at Awake and is never shrunk
		// below it. The sprite is looked up here, since a window resized outside play has had no
		// Awake.
		if (resizableForBigger) {
			d.x = Mathf.Max(initSize.x, d.x);
			d.y = Mathf.Max(initSize.y, d.y);
		}
		GetComponent<tk2dSlicedSprite>().dimensions = d;
	}
	
	public	void	Resize()
	{
		_Resize(initSize);
	}
	
	public	void	Resize(int _x, int _y, int scale)
	{
		_x *= scale;
		_y *= scale;
		// Adds 12 horizontally and 8 vertically to the scaled size. Example: 3, 2, 10 gives
		// dimensions of 42 by 28.
		_Resize(new Vector2(_x + 12, _y + 8));
	}
	
	public	void	ResizeByUifont(int _x, int _y)
	{
		// Each character cell here is 38 wide and 53 tall, the same step that BuiItemSprite.Locate
		// uses.
		_x *= BuiConfig.uiFontSizeWidth;
		_y *= BuiConfig.uiFontSizeHeight;
		_Resize(new Vector2(_x + 12, _y + 8));
	}
}
