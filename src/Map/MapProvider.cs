/*
 * Answers map queries and edits map cells. Awake builds a MapData2DTK over the scene's tile map
 * and sizes the shared Tile neighbour offsets from its tile size, so adding an offset such as
 * Tile.D steps exactly one cell. Movable picks a movement rule by maptype. The floor and tile-type
 * checks combine cell kinds at a position and in the cell below it. The build and break methods
 * edit layer 1 only.
 */
using UnityEngine;
using Map;

namespace Map
{
    public class MapProvider : MonoBehaviour
    {
		private MapData2DTK mapdata;

        public MapType maptype;

        public MapProvider()
        {
        }

        void Awake()
        {
            mapdata = new MapData2DTK();
            // This must run before any Tile offset is used; Tile's defaults assume a size of 8.
            Tile.Setup ( mapdata.GetTileSize ());
        }

        // 移動可能方向を取得
        public Dir8 Movable(Dir8 dir, Vector3 pos)
        {
        	switch (maptype) {
        		case MapType.sideview:
        			return MovableSideview (dir, pos);
        		case MapType.top4:
        			return MovableTop4 (dir, pos);
			}
			// Other map types pass the direction through unchanged.
			return dir;
        }
		
		Dir8 MovableTop4(Dir8 dir, Vector3 pos)
        {
        	// Only blocks stop movement here. Neutral adds a zero offset, so it tests pos itself.
        	if( mapdata.IsBlock(pos + Tile.DirVector(dir)) ){
				return Dir8.Neutral;
        	}
        	return dir;
        }
        
        Dir8 MovableSideview(Dir8 dir, Vector3 pos)
        {
            // When the target cell is blocked, a fallback is tried. A blocked diagonal slides to
            // its vertical part, or else its horizontal part. A blocked straight move tries the
            // upward diagonal, then the downward one. Example: moving Right into a block with the
            // up-right cell open gives UpRight. Up, Down and Neutral have no case. When no
            // fallback is open, the original direction comes back.
            if (mapdata.IsBlock(pos + Tile.DirVector(dir)))
            {
                switch (dir)
                {
                    case Dir8.UpRight:
                        if (mapdata.IsThrough(pos + Tile.U))
                        {
                            return Dir8.Up;
                        }
                        else if (mapdata.IsThrough(pos + Tile.R))
                        {
                            return Dir8.Right;
                        }
                        break;
                    case Dir8.DownRight:
                        if (mapdata.IsThrough(pos + Tile.D))
                        {
                            return Dir8.Down;
                        }
                        else if (mapdata.IsThrough(pos + Tile.R))
                        {
                            return Dir8.Right;
                        }
                        break;
                    case Dir8.Right:
                        if (mapdata.IsThrough(pos + Tile.UR))
                        {
                            return Dir8.UpRight;
                        }
                        else if (mapdata.IsThrough(pos + Tile.DR))
                        {
                            return Dir8.DownRight;
                        }
                        break;
                    case Dir8.UpLeft:
                        if (mapdata.IsThrough(pos + Tile.U))
                        {
                            return Dir8.Up;
                        }
                        else if (mapdata.IsThrough(pos + Tile.L))
                        {
                            return Dir8.Left;
                        }
                        break;
                    case Dir8.DownLeft:
                        if (mapdata.IsThrough(pos + Tile.D))
                        {
                            return Dir8.Down;
                        }
                        else if (mapdata.IsThrough(pos + Tile.L))
                        {
                            return Dir8.Left;
                        }
                        break;
                    case Dir8.Left:
                        if (mapdata.IsThrough(pos + Tile.UL))
                        {
                            return Dir8.UpLeft;
                        }
                        else if (mapdata.IsThrough(pos + Tile.DL))
                        {
                            return Dir8.DownLeft;
                        }
                        break;
                }
            }
            return dir;
        }

        public bool IsThrough(Vector3 pos)
        {
            // Single-argument check: only blocks are impassable, and slopes put no limit on
            // direction here.
            return mapdata.IsThrough(pos);
        }
        public bool IsBar(Vector3 pos)
        {
            return mapdata.IsBar(pos);
        }
        public bool IsStair(Vector3 pos)
        {
            return mapdata.IsStair(pos);
        }
        public bool IsUpper(Vector3 pos)
        {
            return mapdata.IsUpper(pos);
        }
        public bool IsBridge(Vector3 pos)
        {
            // Unlike the other queries, this one checks the cell below pos.
            return mapdata.IsBridge(pos + Tile.D);
        }
        public bool IsSlope(Vector3 pos)
        {
            return mapdata.IsSlope(pos);
        }
        
        public bool IsFloor ( Vector3 pos) {
            // Something to stand on: a block, stair, bridge or slope in the cell below, or a stair
            // or bar in the cell itself.
            return mapdata.IsBlock(pos + Tile.D) || mapdata.IsStair(pos + Tile.D) || mapdata.IsStair(pos) || mapdata.IsBar(pos) || mapdata.IsBridge(pos + Tile.D) || mapdata.IsSlope(pos + Tile.D);
        }
        
        public bool IsJumpable(Vector3 pos)
        {
            // Same as IsFloor except for a bar at pos, so a bar counts as floor but gives no jump.
            return mapdata.IsBlock(pos + Tile.D) || mapdata.IsStair(pos + Tile.D) || mapdata.IsStair(pos) || mapdata.IsBridge(pos + Tile.D) || mapdata.IsSlope(pos + Tile.D);
        }

        public MapTileType GetTileType(Vector3 pos)
        {
            // The order sets precedence: upper, then bar, then stair, then passable cells split
            // into floor or air, and anything left is block. For example, an open cell over a
            // block is floor, and over empty space it is air.
            if (IsUpper(pos))
            {
                return MapTileType.upper;
            }
            else if (IsBar(pos))
            {
                return MapTileType.bar;
            }
            else if (IsStair(pos))
            {
                return MapTileType.stair;
            }
            else if (IsThrough(pos))
            {
                if (IsFloor(pos))
                {
                    return MapTileType.floor;
                }
                else
                {
                    return MapTileType.air;
                }
            }
            else
            {
                return MapTileType.block;
            }
        }

        public bool BuildBlock(Vector3 pos)
        {
            // Builds only into an empty layer-1 cell; SetTile returns false if pos is off the map.
            if ( mapdata.GetTile(pos, 1) == -1)
            {
                return mapdata.SetTile(pos, 1, 8);
            }
            return false;
        }

        public bool BreakBlock(Vector3 pos)
        {
        	int type = mapdata.GetTile(pos, 1);
            // Only ids 8 and 16, the ones BuildBlock and BuildStair place, can be removed; other
            // layer-1 tiles stay.
            if (type == 8 || type == 16 )
            {
                return mapdata.SetTile(pos, 1, -1);
            }
            return false;
        }

        public bool BuildStair(Vector3 pos)
        {
            if (mapdata.GetTile(pos, 1) == -1)
            {
                return mapdata.SetTile(pos, 1, 16);
            }
            return false;
        }

        /// <summary>
        /// Result kinds for GetTileType.
        /// </summary>
        public enum MapTileType
        {
            floor,
            block,
            air,
            stair,
            bar,
            upper
        }

		public enum MapType {
			// 横・左右移動
			sideview,
			// HMD・上下左右
			top4
		}
    }
	// Tilemapのタイルの大きさ。
	// 移動範囲
	// 外部から参照する
	internal static class Tile {
		/// <summary>
		/// These are offsets for size 8 until Setup runs. The fields are computed once when the
		/// type loads, so Setup must reassign each one.
		/// </summary>
		public static int TileSize = 8;
		
		public static Vector3 R = new Vector3 ( TileSize, 0, 0);
		public static Vector3 L = new Vector3 (-TileSize, 0, 0);
		public static Vector3 U = new Vector3 ( 0, TileSize, 0);
		public static Vector3 D = new Vector3 ( 0,-TileSize, 0);
		public static Vector3 UR= new Vector3 ( TileSize, TileSize, 0);
		public static Vector3 UL= new Vector3 (-TileSize, TileSize, 0);
		public static Vector3 DR= new Vector3 ( TileSize,-TileSize, 0);
		public static Vector3 DL= new Vector3 (-TileSize,-TileSize, 0);

		public static void Setup ( int size ) {
			TileSize = size;
			R = new Vector3 (TileSize, 0, 0);
			L = new Vector3 (-TileSize, 0, 0);
			U = new Vector3 (0, TileSize, 0);
			D = new Vector3 (0, -TileSize, 0);
			UR = new Vector3 (TileSize, TileSize, 0);
			UL = new Vector3 (-TileSize, TileSize, 0);
			DR = new Vector3 (TileSize, -TileSize, 0);
			DL = new Vector3 (-TileSize, -TileSize, 0);
		}

		/// <summary>
		/// Tile-sized counterpart of DirUtil.DirToVector, e.g. UpRight is (8,8,0) at size 8.
		/// </summary>
		public static Vector3 DirVector (Dir8 dir) {
			switch(dir){
				case Dir8.Up:
					return U;
				case Dir8.Down:
					return D;
				case Dir8.Right:
					return R;
				case Dir8.Left:
					return L;
				case Dir8.DownLeft:
					return DL;
				case Dir8.DownRight:
					return DR;
				case Dir8.UpLeft:
					return UL;
				case Dir8.UpRight:
					return UR;
			}
			// Neutral gives zero.
			return Vector3.zero;
		}
	}
}
