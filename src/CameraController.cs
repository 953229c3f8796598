/*
 * Follows the player with a dead zone and keeps the view inside the tile map. Start measures the
 * map and scales the dead zone to tiles, and LateUpdate then moves and rounds the camera after the
 * objects have moved. Offset tells other code how far the camera has moved since Start. Start does
 * not call base.Start, so Controller's map lookup and move coroutine don't run for the camera.
 */
using UnityEngine;

/**
 * CameraController
 */
public class CameraController : Controller {
	public	float	DX = 2f;
	public	float	DY = 2f;
	
	public	bool	Ftrace = true;
	public	bool	FheightFix;
	public	bool	FwidthFix;
	
	Camera	cam;
	
	GameObject	player;
	
	Vector3	initPos;
	Vector3	cPos;
	float	zPos;
	
	/// <summary>
	/// These values are only defaults; Start replaces TILESIZE, W and H from the TileMap.
	/// </summary>
	int	TILESIZE = Map.Tile.TileSize;
	int	W = 64;
	int	H = 64;
	/// <summary>
	/// SW and SH are the margins kept from the map edges, taken as half the view in world units.
	/// </summary>
	float	SW = 156;
	float	SH = 86;
	
	void	Awake()
	{
		cam = GetComponent<Camera>();
	}
	
	public	void	CameraEnable()  {    cam.enabled = true;  }
	public	void	CameraDisable() {     cam.enabled = false; }
	
	// Use this for initialization
	public override void Start()
	{
		player = GameObject.Find("player");
		// Without a player object the camera stays where it is placed.
		if (player == null)	Ftrace = false;
		
		tk2dTileMap	map = GameObject.Find("TileMap").GetComponent<tk2dTileMap>();
		TILESIZE = (int)map.data.tileSize.x;
		// The width is taken one tile short. With map width 41 and 16-unit tiles, W is 640 and x
		// is clamped to 156..484.
		W = (map.width - 1) * TILESIZE;
		H = (map.height) * TILESIZE;
		// Turns the dead zone from tiles into world units; 2 tiles at size 16 gives 32.
		DX *= TILESIZE;
		DY *= TILESIZE;
		
		zPos = transform.position.z;
		
		// Starts 48 units above the player unless the height is fixed.
		if (!FheightFix && player != null) {
			transform.position = player.transform.position + new Vector3(0, 48, 0);
		}
		
		TracePlayer();
		
		// Records the starting spot after the first trace, so Offset starts at zero.
		initPos = cPos;
	}
	
	void	TracePlayer()
	{
		Vector3	npos = transform.position;
		float	x = npos.x;
		float	y = npos.y;
		
		if (Ftrace) {
		if (player.activeSelf == true) {
			Vector3	ppos = player.transform.position;
			Vector3 df = ppos - npos;
			// The camera moves only once the player leaves the dead zone, and then trails it by
			// exactly DX. With DX 32, a player 40 to the right moves the camera so the player is
			// 32 ahead.
			if (!FwidthFix) {
				if (df.x >= DX)			x = ppos.x - DX;
				else if (df.x <= -DX)	x = ppos.x + DX;
				x = Mathf.Clamp(x, SW, W - SW);
			}
			if (!FheightFix) {
				if (df.y >= DY)			y = ppos.y - DY;
				else if (df.y <= -DY)	y = ppos.y + DY;
				y = Mathf.Clamp(y, SH, H - SH);
			}
		}
		}
		// Rounding to whole units avoids sub-pixel jitter in the pixel art.
		cPos = new Vector3(Mathf.Round(x), Mathf.Round(y), zPos);
		transform.position = cPos;
	}
	
	void	LateUpdate()
	{
		TracePlayer();
		
		transform.Align(1);
	}
	
	/// <summary>
	/// Returns how far the camera has moved from where it was after Start.
	/// </summary>
	public	Vector3	Offset()
	{
		return cPos - initPos;
	}
}
