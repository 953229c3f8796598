/*
 * Plays a four-direction sprite animation that follows input: each frame, unless a one-off clip is
 * playing, the input direction becomes the facing and the clip for that facing plays. Clip names
 * are a base name plus a direction suffix. The base name is kept in GameState under a per-object
 * key built in Awake and read back in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterTop4 : BuMonoBehaviour {
	/// 描画を担当する
	protected tk2dSprite sprite;
	protected tk2dSpriteAnimator anim;
	
	/// アニメーションの再生中フラグ
	bool isAnimePlaying;
	
	/// directionごとのアニメーション
	readonly Dictionary<Dir8,string> dirAnimationName = new Dictionary<Dir8,string> ();
	/// directionごとのアニメーションを有効にする
	public bool dirAnimeEnable = true;
	/// 現在の向き
	Dir8 charDir = Dir8.Right;
	
	/// 基準とするアニメーション
	string baseAnime = string.Empty;
	/// stateに保存するときのkey
	string baseAnimeKey = string.Empty;
	
	/// MapProvider
	protected Map.MapProvider map;
	
	public void SetCharDir( Dir8 d ){
		// Diagonals fold into left or right, e.g. UpLeft becomes Left; Neutral is ignored, so the
		// last facing stays.
		d=DirUtil.Dir8ToDir4 (d);
		if ( d == Dir8.Neutral) {
			return;
		}
		charDir = d;
	}
	
	void SetDirAnimationName (){
		dirAnimationName.Clear ();
		dirAnimationName [Dir8.Up] = baseAnime + "_U";
		dirAnimationName [Dir8.Down] = baseAnime + "_D";
		dirAnimationName [Dir8.Right] = baseAnime + "_R";
		dirAnimationName [Dir8.Left] = baseAnime + "_L";

	}
	/// directionごとのアニメーション
	void PlayDirAnimation () {
		if( baseAnime == "none" || baseAnime == string.Empty ){
			return;
		}
		// charDir only ever holds Up, Down, Left or Right, which are the four keys that
		// SetDirAnimationName fills.
		this.anim.Play( dirAnimationName[charDir] );
	}
	
	/// アニメーション
	public void PlayAnimation ( string n="none" ) {
		if( n=="none" ){
			// Clearing the flag lets Update resume directional clips; the clip currently playing
			// is not stopped here.
			isAnimePlaying=false;
		} else   {
			isAnimePlaying=true;
			this.anim.Play(n);
		}
	}
	
	/// 基準となるアニメーションを変更する
	public void SetBaseAnime(string name) {
		baseAnime = name;
		GameState.Instance.SetKey( baseAnimeKey, baseAnime );
		SetDirAnimationName ();
	}
	
	/// 初期化
	void Awake() {
		this.sprite= this.GetComponent<tk2dSprite>();
		this.anim = this.GetComponent<tk2dSpriteAnimator> ();
		
		this.sprite.color=Color.white;
		
		isAnimePlaying=false;
		
		// One key per object name, e.g. an object named hero uses __hero__baseAnime, so it is
		// restored when an object of that name starts again.
		baseAnimeKey = "__" + this.gameObject.name + "__baseAnime";
		
		map = GameObject.Find( "map" ).GetComponent<Map.MapProvider>();
	}
	/// baseAnimeを初期化
	void BaseAnimeInit () {
		baseAnime = GameState.Instance.GetKey( baseAnimeKey );
		if (baseAnime == "_NULL_") {
			// No stored value (GetKey's _NULL_ sentinel): take the running clip's name and drop
			// its last two characters, e.g. walk_R becomes walk.
			baseAnime = this.anim.CurrentClip.name;
			if( dirAnimeEnable ){
				baseAnime = baseAnime.Substring(0,baseAnime.Length-2);
			}
			GameState.Instance.SetKey( baseAnimeKey, baseAnime );
		}
		SetDirAnimationName ();
	}
	/// Use this for initialization
	void Start () {
		BaseAnimeInit ();
	}
	
	/// Update is called once per frame
	void Update () {
		if( dirAnimeEnable && !isAnimePlaying ){
			SetCharDir( InputManager.dir4 );
			PlayDirAnimation();
		}
	}
}
