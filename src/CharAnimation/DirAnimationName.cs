/*
 * Builds and caches the clip names for the four directions from a base animation name and a
 * modifier text. The names are rebuilt only when the base name changes.
 */
using System.Collections.Generic;

namespace CharAnimation
{
	public class DirAnimationName {
		
		string	modText = string.Empty;
		string	baseAnime = string.Empty;
		
		public	DirAnimationName(string s)	{	modText = s;	}
		
		public	Dictionary<Dir8, string> field = new Dictionary<Dir8, string> (new Dir8Comparer ());
		public	void	Setup(string n)
		{
			// Cached: repeated calls with the same base do nothing. The initial base is empty, so
			// Setup with an empty name leaves the dictionary empty.
			if (n == baseAnime)	return;
			
			baseAnime = n;
			field.Clear();
			
			// With modifier B and base hero, the names are hero_BU, hero_BD, hero_BR and hero_BL.
			field[Dir8.Up]		= string.Format("{0}_{1}U", baseAnime, modText);
			field[Dir8.Down]	= string.Format("{0}_{1}D", baseAnime, modText);
			field[Dir8.Right]	= string.Format("{0}_{1}R", baseAnime, modText);
			field[Dir8.Left]	= string.Format("{0}_{1}L", baseAnime, modText);
		}
		
		public	void	Setup(string n, string d)
		{
			// The cache compares only the base name, so a different d with the same base keeps the
			// old names.
			if (n == baseAnime)	return;
			
			baseAnime = n;
			field.Clear();
			
			// One name serves all four directions: an empty modifier with base hero and d U gives
			// hero_U.
			string s = string.Format("{0}_{1}{2}", baseAnime, modText, d);
			
			field[Dir8.Up]		= s;
			field[Dir8.Down]	= s;
			field[Dir8.Right]	= s;
			field[Dir8.Left]	= s;
		}
	}
}
