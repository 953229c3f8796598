/*
 * Tile categories with explicit integer values; negative values mark NotSet and Blank.
 */
using UnityEngine;

namespace Map {
	enum TileType {
		NotSet = -2,
		Blank = -1,
		Default = 0,

		Block = 10,
		Bg = 11,
		Stair = 12,
		Water = 13,
	}
}
