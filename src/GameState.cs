/*
 * Holds game-wide state on one GameObject that persists across scenes. It keeps static flags for
 * skipping, hiding and scenario playback, a string key-value store, a record of already-read
 * message keys, and the current save slot. Instance creates the object on first access. Saving,
 * loading and existence checks are handed to new SaveData objects.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;

public class GameState : BuMonoBehaviour {
	/// gameStateの初期化の前に値を入れる
	[HideInInspector] public bool isMesReaded = false;
	public static bool isDisableSkippableReaded = false;
	public static bool isSkippableReaded = false;
	public static bool isAutoskip = false;
	public static bool isSkip = false;

	public static bool isMessageHide = false;
	public static bool isMenuCalled = false;
	
	public static bool isScenarioRunning = false; // シナリオ再生中

	[HideInInspector] public int saveId;
	[SerializeField] public Dictionary<string,string> dicString;
	[SerializeField] public Dictionary<string,bool> dicReaded;
	
	/// 実行中のシナリオを統括するトランスフォーム ローカルでアクセスするかも
	[HideInInspector] public Transform root;
	
	private static GameState _instance = null;
	public GameState() {}
    // 外部から参照されるインスタンスを定義
    // static で定義することにより、単一であることを保証
    public static GameState Instance
    {
        get
        {
            if (_instance == null)
            {
                // AddComponent runs Awake at once, so the dictionaries exist before Instance
                // returns.
                _instance = new GameObject("gameState").AddComponent<GameState>();
            }
            return _instance;
        }
    }
	/// SkippableがONかつ既読ならtrue
	public bool isMessageSkippable {
		get {
			// The disable flag overrides both the read status and the skip-read setting.
			if( isDisableSkippableReaded ){
				return false;
			}
			return this.isMesReaded && GameState.isSkippableReaded;
		}
	}
	/// 初期化
	void Awake(){
		DontDestroyOnLoad(this);
		this.root = GameObject.Find ("sceneRoot").transform;
		// Because this object outlives scenes, sceneRoot is looked up again after each scene load.
		SceneManager.sceneLoaded += OnSceneLoaded;
		
		this.saveId = 0;
		this.dicString = new Dictionary<string, string> ();
		this.dicReaded = new Dictionary<string, bool> ();
	}

	/// 初期化
	void OnSceneLoaded(Scene loadedScene, LoadSceneMode mode){
		this.root = GameObject.Find ("sceneRoot").transform;
	}
	
	/// 既読の記録
	public void SetupReaded(string key) {
		// isMesReaded shows whether the key had been seen before this call: the first call for a
		// key gives false, and later calls give true.
		this.isMesReaded = this.dicReaded.ContainsKey (key);
		this.dicReaded [key] = true;
	}
	
	/// stateにkeyでvalを登録する
	public void SetKey ( string key, string val ) {
		this.dicString [key] = val;
	}
	/// keyのstateを取り出す
	public string GetKey ( string key ) {
		if ( this.dicString.ContainsKey ( key ) ) {
			return this.dicString [key];
		}
		// Missing keys return the sentinel _NULL_, which CharacterTop4 tests for.
		return "_NULL_";
	}
	/// keyのstateを取り出す ただしデフォルト値が指定されている
	public string GetKey ( string key, string d ) {
		if (this.dicString.ContainsKey (key)) {
			return this.dicString [key];
		}
		
		// Unlike the one-argument form, a miss here stores the default.
		this.SetKey(key,d);
		return d;
	}
	
	public bool GetKeyAsBool ( string key ) {
		if (this.dicString.ContainsKey (key)) {
			string val = this.dicString [key].ToLower();
			// The check ignores case: any value starting with t, such as True, counts as true.
			// Otherwise a positive integer counts as true, so 5 is true, while 0, -1, false and a
			// missing key are false.
			if( val.Length > 0 && val[0] == 't' ){
				return true;
			}

			int decode;
			if (Int32.TryParse (val, out decode)) {
				return decode>0;
			}
		}
		return false;
	}
	
	public void Initialize ( int val ) {
		this.saveId = val;
		// Both stores are emptied before SaveData.Load runs.
		this.dicString.Clear ();
		this.dicReaded.Clear();
		SaveData s = new SaveData ();
		s.Load ();
	}
	public void Initialize () {
		this.Initialize (this.saveId);
	}
	public void Load() {
		Initialize (this.saveId);
	}
	public bool isSaving() {
		SaveData m = new SaveData ();
		return m.IsFileLocked ();
	}
	public void Save() {
		SaveData m = new SaveData ();
		m.Save ();
	}
	/// 存在の確認
	public bool Exists () {
		SaveData m = new SaveData ();
		return m.Exists ();
	}
	
	public static bool IsWait () {
		return _isPause1 || GameState.isScenarioRunning;
	}
	
	void DebugGS () {
		SetKey ( "__EDITOR__", "t");
	}
}
