/*
 * Shows a picture on the SpriteRenderer. The picture is built at runtime from image bytes stored
 * as a TextAsset, and its material color follows the BuiItem color every frame. Load hides the
 * item by zeroing alpha before loading, so the picture appears only once something raises the
 * color's alpha again.
 */
using UnityEngine;

/**
 * BuiItemPicture
 */
public class BuiItemPicture : BuiItem
{
	SpriteRenderer	sr;
	
	string	pictureName = string.Empty;
	
	static AssetBundle assetBundle = null;
	
	void Awake()
	{
		GetComponent<Renderer>().material.color = Initialize(GetComponent<Renderer>().material.color);
		
		sr = GetComponent<SpriteRenderer>();
	}
	
	void Update()
	{
		sr.material.color = color;
	}
	
	public	void	PictureLoadfromResource(string name, int width, int height)
	{
		// Images are stored under Resources/pic as raw bytes, such as PNG, that LoadImage decodes.
		TextAsset texa = Resources.Load<TextAsset>("pic/" + name);
		Texture2D texx = new Texture2D(width, height, TextureFormat.ARGB32, false);
		if (texa != null) {
			texx.LoadImage(texa.bytes);
		}
		else {
			// When the asset is missing, this only logs; a sprite is still built from the blank
			// texture.
			Debug.Log("Resouces/pic is not found!" + name);
		}
		// Point filtering keeps pixel art sharp when the picture is scaled.
		texx.filterMode = FilterMode.Point;
		// Updates mipmaps and then drops the CPU copy, so the texture can't be read or changed
		// afterwards.
		texx.Apply(true, true);
		// The sprite covers the rect from width and height, pivots at its centre and uses 1 pixel
		// per unit. LoadImage resizes the texture to the decoded image, so the given size should
		// match the image.
		sr.sprite = Sprite.Create(texx, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 1f);
		// Releases assets no longer referenced, such as the TextAsset just read.
		Resources.UnloadUnusedAssets();
	}
	
	public	void	PictureLoadfromAssetBundle(string name, int width, int height)
	{
		// Reads from the static assetBundle, so that bundle must already be loaded.
		TextAsset texa = assetBundle.LoadAsset<TextAsset>(name);
		Texture2D texx = new Texture2D(width, height, TextureFormat.ARGB32, false);
		texx.LoadImage(texa.bytes);
		texx.filterMode = FilterMode.Point;
		texx.Apply(true, true);
		sr.sprite = Sprite.Create(texx, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 1f);
		Resources.UnloadUnusedAssets();
	
	}
	
	public	void	Load(string n, int width, int height)
	{
		// Hides the item at once, before loading, so the new picture does not flash at full alpha.
		color.a = 0;
		sr.material.color = color;
		// An empty name only hides the item and leaves the previous sprite in place.
		if (n != string.Empty) {
			pictureName = n;
			PictureLoadfromResource(pictureName, width, height);
		}
	}
	
	public	void	Scale(float s)
	{
		transform.localScale = new Vector3(s, s, 1f);
	}
	
	public	void	Clear()
	{
		// Calls FadeOut with 0 as its argument.
		FadeOut(0f);
	}
}
