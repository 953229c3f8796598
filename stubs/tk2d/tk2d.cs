// Stand-in for the 2D Toolkit sprite library: sprites and text keep the state the game sets,
// the animator keeps its clip and time, the tile map holds its tile ids and tile info.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : Object { }

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(64, 64);
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;
	/// <summary>What the screen shows: the text as of the last Commit.</summary>
	public string committedText = string.Empty;
	public void Commit() { committedText = text; }
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public static bool g_Paused;
	/// <summary>The clip the scene gives the animator; Play() plays it.</summary>
	public string defaultClipName = string.Empty;
	tk2dSpriteAnimationClip current;
	public bool Playing { get; private set; }
	public float ClipTimeSeconds { get; private set; }

	public tk2dSpriteAnimationClip CurrentClip { get { return current ?? (current = new tk2dSpriteAnimationClip { name = defaultClipName }); } }

	public void Play(string name)
	{
		if (Playing && CurrentClip.name == name) return;
		current = new tk2dSpriteAnimationClip { name = name };
		ClipTimeSeconds = 0f;
		Playing = true;
	}
	public void Play() { Play(defaultClipName); }
	public void Stop() { Playing = false; }
	public void UpdateAnimation(float deltaTime)
	{
		if (Playing && !g_Paused) ClipTimeSeconds += deltaTime;
	}
	public virtual void LateUpdate() { UpdateAnimation(Time.deltaTime); }
}

namespace tk2dRuntime.TileMap
{
	public class TileInfo
	{
		public int intVal;
	}
}

public class tk2dTileMapData
{
	public Vector3 tileSize = new Vector3(8, 8, 0);
	/// <summary>Tile info by tile id.</summary>
	public List<tk2dRuntime.TileMap.TileInfo> tileInfo = new List<tk2dRuntime.TileMap.TileInfo>();
}

public class tk2dTileMap : MonoBehaviour
{
	public int width, height;
	public tk2dTileMapData data = new tk2dTileMapData();
	/// <summary>Tile ids by layer, then x, then y; -1 is empty.</summary>
	public List<int[,]> layers = new List<int[,]>();

	public void Setup(int w, int h, int layerCount)
	{
		width = w;
		height = h;
		layers.Clear();
		for (int l = 0; l < layerCount; l++) {
			int[,] a = new int[w, h];
			for (int x = 0; x < w; x++) for (int y = 0; y < h; y++) a[x, y] = -1;
			layers.Add(a);
		}
	}

	public bool GetTileAtPosition(Vector3 position, out int x, out int y)
	{
		Vector3 p = position - transform.position;
		x = Mathf.FloorToInt(p.x / data.tileSize.x);
		y = Mathf.FloorToInt(p.y / data.tileSize.y);
		return x >= 0 && y >= 0 && x < width && y < height;
	}

	public int GetTileIdAtPosition(Vector3 position, int layer)
	{
		int x, y;
		if (layer < 0 || layer >= layers.Count || !GetTileAtPosition(position, out x, out y)) return -1;
		return layers[layer][x, y];
	}

	public void SetTile(int x, int y, int layer, int tileId) { layers[layer][x, y] = tileId; }

	public tk2dRuntime.TileMap.TileInfo GetTileInfoForTileId(int tileId)
	{
		return tileId >= 0 && tileId < data.tileInfo.Count ? data.tileInfo[tileId] : null;
	}

	public void ForceBuild() { }
}
