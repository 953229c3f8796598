/*
 * Two ways to ask what lies at a world position. MapData casts a ray along +z through physics
 * colliders and turns the hit object's layer number into a TileType. MapData2DTK reads the integer
 * tile info of the tk2d tile map's cells on layers 0 to 6. The kind checks compare those codes: 1
 * block, 2 stair, 3 bar, 4 upper, 5 bridge and 6 slope.
 */
using UnityEngine;

namespace Map
{
    public class MapData
    {
        private RaycastHit hit;

        public MapData()
        {
        }

        public bool IsThrough(Vector3 p)
        {
        	TileType layer = GetMapLayer(p);
			// Bg, NotSet and Blank count as passable, so empty space does too.
			bool res = ( (layer == TileType.Bg)||(layer == TileType.NotSet)||(layer == TileType.Blank) );
			Debug.Log( layer + ":" + res );
            return (layer == TileType.Bg || layer == TileType.NotSet || layer == TileType.Blank);
        }

        public bool IsBlank(Vector3 p)
        {
            return GetMapLayer(p) == TileType.Blank;
        }

        public bool IsBlock(Vector3 p)
        {
            return GetMapLayer(p) == TileType.Block;
        }

        public bool IsStair(Vector3 p)
        {
            return GetMapLayer(p) == TileType.Stair;
        }

        private TileType GetMapLayer(Vector3 p)
        {
            // Starting at z -500 and casting 1000 units forward covers everything from z -500 to
            // 500.
            p.z = -500f;
            Debug.Log( "GetMapLayer" );
            Debug.DrawRay( p, Vector3.forward*1000, Color.red, 3f, false );
            if (Physics.Raycast(p, Vector3.forward, out hit, 1000f))
            {
                int iLayer = hit.transform.gameObject.layer;
                Debug.Log( "layer:" + iLayer );
                if (System.Enum.IsDefined(typeof(TileType), iLayer))
                {
                    return (TileType)System.Enum.ToObject(typeof(TileType), iLayer);
                }
            }
            
            // No hit, or a layer number with no matching TileType value, counts as Blank.
            return TileType.Blank;
        }

        public GameObject GetEvent(Vector3 p)
        {
            p.z = -500f;
            // The mask 1<<10 limits the cast to layer 10.
            if (Physics.Raycast(p, Vector3.forward, out hit, 1000f, 1<<10))
            {
                return hit.transform.gameObject;
            }
            return null;
        }

        public bool IsThroughEvent(Vector3 p)
        {
            GameObject obj = GetEvent(p);
            if (obj != null)
            {
                return obj.GetComponent<ScenarioTrigger>().isThrough;
            }
            // With no event object at the spot, the position counts as passable.
            return true;
        }
    }
    
    public class MapData2DTK {
    	tk2dTileMap tile;
    	public MapData2DTK () {
    		tile = GameObject.Find ( "TileMap" ).GetComponent<tk2dTileMap> ();
    	}
    	
        public bool IsThrough(Vector3 p)
        {
			if( IsBlock(p) ){
				return false;
			}
			return true;
        }
        public bool IsThrough(Vector3 p, Dir8 d)
        {
			if( IsBlock(p) ){
				return false;
			}
			// On a slope, moves Down, Left, Right, DownLeft and DownRight are refused; Up, UpLeft,
			// UpRight and Neutral pass.
			if( IsSlope(p) ){
				switch (d) {
					case Dir8.Down:
					case Dir8.Right:
					case Dir8.Left:
					case Dir8.DownRight:
					case Dir8.DownLeft:
					return false;
				}
			}
			return true;
        }

        public bool IsBlock(Vector3 p){
			return TileInfo ( p, 1 );
        }

        public bool IsStair(Vector3 p)
        {
			return TileInfo ( p, 2 );
        }
        public bool IsBar(Vector3 p)
        {
			return TileInfo ( p, 3 );
        }
        public bool IsUpper(Vector3 p)
        {
			return TileInfo ( p, 4 );
        }
        public bool IsBridge(Vector3 p)
        {
			return TileInfo ( p, 5 );
        }
        public bool IsSlope(Vector3 p)
        {
			return TileInfo ( p, 6 );
        }
        
        bool TileInfo ( Vector3 pos, int tileinfo ) {
			// Scans layers 0 to 6 and skips empty cells (id -1); a match on any layer is enough.
			for (int layer = 0; layer <= 6; layer++) {
				int id = tile.GetTileIdAtPosition (pos, layer);
				if( id == -1 ){
					continue;
				}

				if ( tileinfo == tile.GetTileInfoForTileId (id).intVal ) {
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// With a single code argument, C# picks the non-params overload; this one matches any of
        /// several codes.
        /// </summary>
        bool TileInfo ( Vector3 pos, params int[] tileinfo ) {
			for (int layer = 0; layer <= 6; layer++) {
				int id = tile.GetTileIdAtPosition (pos, layer);
				if( id == -1 ){
					continue;
				}

				if (0 <= System.Array.IndexOf (tileinfo, tile.GetTileInfoForTileId (id).intVal)) {
					return true;
				}
			}
			return false;
		}
		
		public bool SetTile ( Vector3 pos, int layer, int tileid ) {
			int x, y;
			if (tile.GetTileAtPosition (pos, out x, out y)) {
				tile.SetTile (x, y, layer, tileid);
				// ForceBuild rebuilds the map after every single change.
				tile.ForceBuild ();
				return true;
			}
			return false;
		}
		public int GetTile ( Vector3 pos, int layer ){
			return tile.GetTileIdAtPosition (pos, layer);
		}
		
		public int GetTileSize () {
			// Tile width, truncated to an integer.
			return (int)(tile.data.tileSize.x);
		}
    }
}
