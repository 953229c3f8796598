/*
 * Chooses each frame between the normal, bar and stair walking clips for the current facing and
 * the map tile under the object. The names are rebuilt from CharBase's base animation, and the bar
 * and stair clips win through a higher priority.
 */
using UnityEngine;

namespace CharAnimation
{
	/// <summary>
	/// Runs after CharBase so that GetBaseAnime is already set.
	/// </summary>
	[DefaultExecutionOrder(-99)]
	public class CharSide : BuMonoBehaviour {
		
		Map.MapProvider	map;
		
		CharBase	anim;
		CharDir	cdir;
		
		/// <summary>
		/// For base hero facing right, the normal clip is hero_R and the bar clip is hero_BR; the
		/// stair clip is hero_U whatever the facing.
		/// </summary>
		DirAnimationName	dirAnimationName = new DirAnimationName(string.Empty);
		DirAnimationName	dirAnimationNameAtBar = new DirAnimationName("B");
		DirAnimationName	dirAnimationNameAtStair = new DirAnimationName(string.Empty);
		
		[Header("Option")]
		public	int	priority = 50;
		public	int	priorityAtBar = 60;
		public	int	priorityAtStair = 60;
		
		[Space]
		public	bool	isBarEnable;
		[Space]
		public	bool	isStairEnable;
		
		void SetDirAnimationName()
		{	
			string 	n = anim.GetBaseAnime();
			dirAnimationName.Setup(n);
			if (isBarEnable)	dirAnimationNameAtBar.Setup(n);
			if (isStairEnable)	dirAnimationNameAtStair.Setup(n, "U");
		}
		
		void	PlayDirAnimation()
		{
			Vector3 pos = transform.position;
			if (isBarEnable && map.IsBar(pos)) {
				// Priority 60 outranks idle at 55, so bar and stair clips show even while the
				// object stands still.
				anim.Play(dirAnimationNameAtBar.field[cdir.charDir], priorityAtBar);
			}
			else if (isStairEnable && map.IsStair(pos)) {
				anim.Play(dirAnimationNameAtStair.field[cdir.charDir], priorityAtStair);
			}
			else {
				// Leaving a bar or stair first releases priority 60, because stair also uses 60 by
				// default; the normal clip at 50 can then play unless a higher priority, such as
				// idle at 55, is still held.
				anim.Stop(priorityAtBar);
				anim.Play(dirAnimationName.field[cdir.charDir], priority);
			}
		}
		
		// Use this for initialization
		void Start () {
			anim = GetComponent<CharBase>();
			cdir = GetComponent<CharDir>();
			map	= GameObject.Find("map").GetComponent<Map.MapProvider>();
		}
		
		// Update is called once per frame
		void Update () {
			SetDirAnimationName();
			PlayDirAnimation();
		}
	}
}
