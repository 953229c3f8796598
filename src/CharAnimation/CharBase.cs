/*
 * Plays clips on the tk2d animator through a priority gate and keeps a base animation name in
 * GameState. Other CharAnimation components pass their own priority when they play or stop, so
 * higher-priority behaviours take over and lower ones yield. The base name is stored per object
 * name, so it survives while GameState keeps its keys.
 */
using UnityEngine;

namespace CharAnimation
{
	/// <summary>
	/// Runs before CharIdle and CharSide at -99, so the animator and base name are ready before
	/// they read them.
	/// </summary>
	[DefaultExecutionOrder(-100)]
	public class CharBase : BuMonoBehaviour {
		
		tk2dSprite	sprite;
		tk2dSpriteAnimator	anim;
		
		int	priority;
		
		string	baseAnime = string.Empty;
		string	baseAnimeKey = string.Empty;
		
		public	string	GetBaseAnime()	{ return	baseAnime;	}
		
		public	void	Play(string n, int p)
		{
			// A clip plays only at a priority equal to or above the current one; it then holds
			// that priority until Stop is called with the same value. For example, an idle clip at
			// 55 blocks the side clip at 50, but an event at 100 overrides both.
			if (p >= priority) {
				anim.Play(n);
				priority = p;
			}
		}
		
		public	void	Stop(int p)
		{
			// Only the holder of the current priority can stop and release it, which drops the
			// priority to 0.
			if (p == priority) {
				anim.Stop();
				priority = 0;
			}
		}
		
		public	void	SetBaseAnime(string name)
		{
			baseAnime = name;
			GameState.Instance.SetKey(baseAnimeKey, baseAnime);
		}
		
		void BaseAnimeInit2()
		{
			string	n = anim.CurrentClip.name;
			// Strips a two-character direction suffix, so hero_R becomes hero; names shorter than
			// two characters can't be indexed here.
			if (n[n.Length - 2] == '_') {
				n = n.Substring(0, n.Length - 2);
			}
			n = GameState.Instance.GetKey(baseAnimeKey, n);
			baseAnime = n;
		}
		
		void BaseAnimeInit()
		{
			string	n = GameState.Instance.GetKey(baseAnimeKey);
			// _NULL_ marks that no base name has been stored for this object; the name is then
			// derived from the current clip and saved.
			if (n == "_NULL_") {
				n = anim.CurrentClip.name;
				if (n[n.Length - 2] == '_') {
					n = n.Substring(0, n.Length - 2);
				}
				SetBaseAnime(n);
			}
			else {
				baseAnime = n;
			}
		}
		
		void Awake()
		{
		    sprite = GetComponent<tk2dSprite>();
			anim = GetComponent<tk2dSpriteAnimator>();
			
			sprite.color = Color.white;
			
			priority = 0;
			
			// The key includes the object's name, so objects with the same name share one stored
			// base animation.
			baseAnimeKey = "__" + gameObject.name + "__baseAnime";
		}
		
		void Start()
		{
			BaseAnimeInit();
		}
	}
}
