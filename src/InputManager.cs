/*
 * Polls Unity input once per frame, axes first and then buttons, into static fields that other
 * objects read, such as dir4 for CharacterTop4. Some buttons are exposed as one-shot properties. A
 * few buttons toggle shared flags for pause, message hiding and autoskip.
 */
using UnityEngine;

public class InputManager : BuMonoBehaviour {
	public static bool Fskip = false;
	public static bool Fdash = false;
	
	// uSco倫理的キー
	/// 左右方向入力
	public static Dir8 dirH;
	public static Dir8 dir4;
	public static Dir8 dir8; // しゃがみの方向決定のために
	public static bool isUp;
	public static bool isDown;
	public static bool isLeft;
	public static bool isRight;
	
	/// アクション
	public static bool act;
	/// ポーズメニュー選択
	public static bool select;
	/// アイテム
	public static bool item {
		// One-shot latch: this is true on the first read while Fire2 is held, then false until a
		// release of Fire2 clears _FitemGet.
		get{
			if( !_FitemGet && _item ){
				_FitemGet = true;
				return true;
			}
			return false;
		}
	}
	static bool _item;
	static bool _FitemGet= false;
	/// キャンセル
	public static bool cancel;
	/// メニュー
	public static bool menu {
		get { 
			// Same latch on Fire3. Releasing Fire3 also sets cancel, so a single release both
			// cancels and re-arms menu.
			if( !_FmenuGet && _menu ){
				_FmenuGet = true;
				return true;
			}
			return false;
		}
	}
	static bool _menu;
	static bool _FmenuGet;
	/// バックログ
	public static bool backlog {
		get {
			if( !_FbacklogGet && _backlog){
				_FbacklogGet=true;
				return true;
			}
			return false;
		}
	}
	static bool _backlog;
	static bool _FbacklogGet;
	public static bool anykey;

	/// <summary>
	/// Dead zone: an axis must go past 0.5 in either direction, and exactly 0.5 counts as neutral.
	/// </summary>
	static float input_margin = 0.5f;
	
	
	void AxisUpdate() {
		float h = Input.GetAxisRaw("Horizontal");
		float v = Input.GetAxisRaw("Vertical");
		
		dirH = Dir8.Neutral;
		dir4 = Dir8.Neutral;
		dir8 = Dir8.Neutral;
		isUp = false;
		isDown = false;
		isLeft = false;
		isRight = false;
		// Horizontal wins for dir4 and dirH: h 0.8 with v 0.9 gives dir4 Right and dir8 UpRight,
		// with both isRight and isUp set.
		if(h > input_margin){
			dirH=Dir8.Right;
			dir4 = Dir8.Right;
			isRight = true;
			if( v > input_margin ){
				dir8 = Dir8.UpRight;
				isUp=true;
			} else if( v < -input_margin ){
				dir8 = Dir8.DownRight;
				isDown = true;
			} else {
				dir8 = Dir8.Right;
			}
		} else if(h < -input_margin){
			dirH=Dir8.Left;
			dir4 = Dir8.Left;
			isLeft = true;
			if( v > input_margin ){
				dir8 = Dir8.UpLeft;
				isUp=true;
			} else if( v < -input_margin ){
				dir8 = Dir8.DownLeft;
				isDown = true;
			} else {
				dir8 = Dir8.Left;
			}
		} else if(v > input_margin){
			dir4 = Dir8.Up;
			dir8 = Dir8.Up;
			isUp = true;
		} else if(v < -input_margin){
			dir4 = Dir8.Down;
			dir8 = Dir8.Down;
			isDown = true;
		}
	}
	
	/// <summary>
	/// Held-button values come from GetButton and release values from GetButtonUp; act also fires
	/// while Vertical is past the dead zone.
	/// </summary>
	void ButtonUpdate() {
		// 決定
		act = Input.GetButton ("Fire1") || Input.GetAxisRaw("Vertical") > input_margin;
		// 選択
		select = Input.GetButtonUp ("Fire1");
		// アイテム
		_item = Input.GetButton ("Fire2");
		if (Input.GetButtonUp ("Fire2")) {
			_FitemGet = false;
		}
		// キャンセル
		cancel = Input.GetButtonUp ("Fire3");
		// メニュー
		_menu = Input.GetButton ("Fire3");
		if (Input.GetButtonUp ("Fire3")) {
			_FmenuGet = false;
		}
		// おらにチカラを
		anykey = Input.GetButtonUp("Fire1")||  Input.GetButtonUp("Fire2")||  Input.GetButtonUp("Fire3");
		
		// ポーズ
		if( Input.GetButtonUp ("Pause")){
			InputManager._isPause1 = !InputManager._isPause1;
			// Pausing also freezes tk2d sprite animators globally.
			tk2dSpriteAnimator.g_Paused = InputManager._isPause1;
			Debug.Log("[InputManager] pause is " + InputManager._isPause1);
		}
		// スキップ
		GameState.isSkip = Input.GetButton("Skip");
		// ダッシュ
		Fdash = Input.GetButton("Dash");
		// メッセージ隠す
		if( Input.GetButtonUp ("Hide")){
			GameState.isMessageHide=!GameState.isMessageHide;
		}
		// オートスキップ
		if( Input.GetKeyUp(KeyCode.B) ){
			GameState.isAutoskip=!GameState.isAutoskip;
			Debug.Log("autoskip:"+GameState.isAutoskip);
		}
	}

	void Start() {
		// The latches are static, so they are re-armed each time an InputManager starts.
		_FitemGet = false;
		_FmenuGet = false;
		_FbacklogGet = false;
	}
	
	void Update () {
		AxisUpdate();
		ButtonUpdate();
	}
}
