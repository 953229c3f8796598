/*
 * Aligns the transform by the tile size while selected in the editor, and by 1 every late frame in
 * play.
 */
using UnityEngine;

/**
 * Align
 */
public class Align : BuMonoBehaviour
{
	void OnDrawGizmosSelected()
	{
		if(!Application.isPlaying) {
			transform.Align(Map.Tile.TileSize);
		}
	}
	
	void	LateUpdate()
	{
		transform.Align(1f);
	}
}
