/*
 * Holds the facing used to choose directional clips. SetCharDir, broadcast by Controller, reduces
 * the direction to horizontal or four-way and ignores Neutral, so the last facing is kept.
 */
using UnityEngine;

namespace CharAnimation
{
	public class CharDir : BuMonoBehaviour {
		
		public	Dir8	charDir = Dir8.Right;
		public	bool	isHorizontalOnly;
		
		public	void	SetCharDir(Dir8 d)
		{
			if (isHorizontalOnly) {
				d = DirUtil.Dir8ToDirH(d);
			}
			else {
				d = DirUtil.Dir8ToDir4(d);
			}
			if (d == Dir8.Neutral)	return;
			charDir = d;
		}
	}
}
