using UnityEngine;
using System.Collections;

// コールスタック呼び出し用デリゲート関数
public delegate void _BuActionCall();

/**
 * オブジェクトにアクションを行わせるスクリプト
 * 
 * アクションは順次実行のシーケンス、
 * 並列に実行されるパラレルをネストして登録するデータ行列を構成する。
 * 
 * BuActionRun() で特定のデータ行列を指定して呼び出す。
 * BuActionStop() で途中中断できる。
 */
public class BuAction : BuMonoBehaviour
{
    // アクションインデント
    int _actionIndent = 0;
    // 独自イージング関数のデリゲート
    public delegate float _Ease(float t);
    // アクション速度調整用
    float _speed = 1.0f;
    /// <summary>
    /// Shared by every BuAction, so it scales the durations of all of them.
    /// </summary>
    static float _g_speed = 1.0f;

    // アクション速度調整、全アクションに効く
    public static void ActionSpeed(float t) { _g_speed = t; }

    // BuWait アクション部
    // times  : 実行時間
    private IEnumerator _BuWait(BuWait act)
    {
        // Larger speed values lengthen actions: the duration is multiplied, not divided.
        yield return Sleep(act.dt * _speed * _g_speed);
        // Every action coroutine must decrement on finishing, or its parent waits forever.
        _actionIndent--;
    }

    // BuSpeed アクション部
    private IEnumerator _BuSpeed(BuSpeed act)
    {
        _speed = act.speed;
        // Waits one frame so the parent sees a consistent count.
        yield return null; 
        _actionIndent--;
    }

    // BuCall アクション部
    private IEnumerator _BuCall(BuCall act)
    {
        act._call();
        yield return Sleep(0f);
        _actionIndent--;
    }

    // BuMoveBy アクション部
    // times	: 実行時間
    // targetPos: 移動後の位置
    // easeMode	: 動きの種類（0:一定速度、 1～:オリジナルEase関数で決定）
    private IEnumerator _BuMoveBy(BuMoveBy act)
    {
        float t = 0;
        // A zero duration makes the step infinite, so t jumps past 1 at once.
        float dt = act.dt * _speed * _g_speed;
        Vector3 sp = transform.position;
        Vector3 tp = act.targetPos + sp;
        _Ease ease = _SetEase(act.easeKind);
        // Ends by snapping to the target so frame overshoot never leaves it short.
        while (t <= 1)
        {
            transform.position = Vector3.Lerp(sp, tp, ease(t));
            // For example dt=0.5 and 60fps give about 0.033 per frame, roughly 30 frames.
            t += (Time.deltaTime / dt);
            yield return Sleep(0f);
        }
        transform.position = tp;
        _actionIndent--;
    }

    // BuShake アクション部
    // times    : 実行時間
    // amplitude: 振動幅
    // frequency: 振動頻度
    // easeMode	: 動きの種類（0:一定速度、 1～:オリジナルEase関数で決定）
    private IEnumerator _BuShake(BuShake act)
    {
        float t = 0;
        float dt = act.dt * _speed * _g_speed;
        Vector3 sp = transform.localPosition;
        float dx = 0;
        float dy = 0;
        _Ease ease = _SetEase(act.easeKind);
        while (t <= 1)
        {
            // Perlin noise is centred on 0.5, so subtracting it gives a jitter of ±amplitude/2.
            dx = (Mathf.PerlinNoise(t * act.frequency * dt, 0.5f) - 0.5f) * act.amplitude;
            dy = (Mathf.PerlinNoise(0.5f, t * act.frequency * dt) - 0.5f) * act.amplitude;
            // The ease scales the amplitude, so Sin ease fades the shake in and out.
            transform.localPosition = sp + new Vector3(dx, dy, 0) * ease(t);
            t += (Time.deltaTime / dt);
            yield return Sleep(0f);
        }
        // Always restores the starting position.
        transform.localPosition = sp;
        _actionIndent--;
    }
    // BuRotateBy アクション部
    // times	: 実行時間
    // targetQuat: 回転量
    // easeKind	: イージング種別
    private IEnumerator _BuRotateBy(BuRotateBy act)
    {
        float t = 0;
        float dt = act.dt * _speed * _g_speed;
        Quaternion sr = transform.localRotation;
        // Only the local-space delta is applied.
        Quaternion tr = sr * act.targetQuat;
        _Ease ease = _SetEase(act.easeKind);
        while (t <= 1)
        {
            transform.localRotation = Quaternion.Lerp(sr, tr, ease(t));
            t += (Time.deltaTime / dt);
            yield return Sleep(0f);
        }
        transform.localRotation = tr;
        _actionIndent--;
    }

    // BuJumpBy アクション部
    // times	: 実行時間
    // targetPos: 移動後の位置
    // h	    : 放物線の高さ
    // easeKind	: 動きの種類（0:一定速度、 1～:オリジナルEase関数で決定）
    private IEnumerator _BuJumpBy(BuJumpBy act)
    {
        float t = 0;
        float dt = act.dt * _speed * _g_speed;
        Vector3 sp = transform.position;
        Vector3 tp = act.targetPos + sp;
        float h = act.h;
        _Ease ease = _SetEase(act.easeKind);
        while (t <= 1)
        {
            Vector3 tmp = Vector3.Lerp(sp, tp, ease(t));
            // Adds a sine arc over time; the arc ignores the ease, while the horizontal part uses
            // it.
            tmp.y += h * Mathf.Abs(Mathf.Sin(t * Mathf.PI));
            transform.position = tmp;
            t += (Time.deltaTime / dt);
            yield return Sleep(0f);
        }
        transform.position = tp;
        _actionIndent--;
    }

    // BuSequence アクション部
    // acts     : BuAction[]型で記述された配列リスト
    //            条件：要素の順に一つずつ実行する
    private IEnumerator _BuSequence(BuSequence act)
    {
        foreach (BuActionEntity a in act.sequence)
        {
            // Snapshot taken before the child increments, so the loop waits until that child and
            // all its descendants finish.
            int _ai = _actionIndent;
            _BuAction(a);
            while (_actionIndent > _ai)
            {
                yield return Sleep(0f);
            }
        }
        _actionIndent--;
    }

    // BuParallel アクション部
    // acts     : BuAction[]型で記述された配列リスト
    //            条件：要素の順に並行して実行する
    private IEnumerator _BuParallel(BuParallel act)
    {
        // Every child starts in the same frame.
        foreach (BuActionEntity a in act.parallel)
        {
            _BuAction(a);
        }
        yield return Sleep(0f);
        // Decrements after one frame even though the children are still running. The children's
        // own counts keep a waiting parent blocked.
        _actionIndent--;
    }

    //
    // 上位インターフェース部
    //

    // アクションを実行する関数部
    protected void BuActionRun(BuActionEntity act)
    {
        StartCoroutine("_BuActionRun", act);
    }

    // アクションを中止する関数部
    protected void BuActionStop()
    {
        // The string-started coroutines are stopped by name, so every child kind must be listed
        // here.
        StopCoroutine("_BuActionRun");
        StopCoroutine("_BuWait");
        StopCoroutine("_BuSpeed");
        StopCoroutine("_BuCall");
        StopCoroutine("_BuMoveBy");
        StopCoroutine("_BuJumpBy");
        StopCoroutine("_BuRotateBy");
        StopCoroutine("_BuShake");
        StopCoroutine("_BuSequence");
        StopCoroutine("_BuParallel");
        // Reset because stopped coroutines never decrement.
        _actionIndent = 0;
    }

    // アクションが実行中か判定する関数部
    protected bool IsActionRunning()
    {
        // The count counts active action coroutines, so a value above 0 means running.
        return _actionIndent > 0;
    }
    // インデント管理付き実機部を起動するコルーチン
    private IEnumerator _BuActionRun(BuActionEntity act)
    {
        int _ai = _actionIndent;
        _BuAction(act);
        while (_actionIndent > _ai)
        {
            yield return Sleep(0f);
        }
    }

    // アクション仕分ける
    // act      : アクション内容
    private void _BuAction(BuActionEntity act)
    {
        // The increment happens before the child starts, and the child decrements when it
        // finishes.
        _actionIndent ++;
        if (act.kind == BuActionKind.wait)
        {
            // An act whose kind does not match its class becomes null and the child fails.
            StartCoroutine("_BuWait", act as BuWait);
        }
        else if (act.kind == BuActionKind.speed)
        {
            StartCoroutine("_BuSpeed", act as BuSpeed);
        }
        else if (act.kind == BuActionKind.call)
        {
            StartCoroutine("_BuCall", act as BuCall);
        }
        else if (act.kind == BuActionKind.moveBy)
        {
            StartCoroutine("_BuMoveBy", act as BuMoveBy);
        }
        else if (act.kind == BuActionKind.jumpBy)
        {
            StartCoroutine("_BuJumpBy", act as BuJumpBy);
        }
        else if (act.kind == BuActionKind.rotateBy)
        {
            StartCoroutine("_BuRotateBy", act as BuRotateBy);
        }
        else if (act.kind == BuActionKind.shake)
        {
            StartCoroutine("_BuShake", act as BuShake);
        }
        else if (act.kind == BuActionKind.sequence)
        {
            StartCoroutine("_BuSequence", act as BuSequence);
        }
        else if (act.kind == BuActionKind.parallel)
        {
            StartCoroutine("_BuParallel", act as BuParallel);
        }
    }

    // SetEase インターフェース
    // easeKind : 動きの種類（BuEaseの列挙型を参照）
    public _Ease _SetEase(BuEase easeKind)
    {
        switch (easeKind)
        {
            case BuEase.inoutCos:
                return _EaseInoutCos;
            case BuEase.inCos:
                return _EaseInCos;
            case BuEase.outCos:
                return _EaseOutCos;
            case BuEase.Sin:
                return _EaseSin;
            case BuEase.Const:
                return _EaseConst;
            // Any unlisted kind, including linear, falls back to linear.
            default:
                return _EaseLinear;
        }
    }

    // ease:_Linear - 単調増加
    // 引数:	t = 現在値
    // 返値:	f(t) = y値
    // 備考:	０になると y=0, １になると y=1 を返す
    private float _EaseLinear(float t)
    {
        return t;
    }
    // ease:_InoutCos - 立ち上がり緩やかな上昇カーブ
    // 引数:	t = 現在値
    // 返値:	f(t) = y値
    // 備考:	０になると y=0, １になると y=1 を返す
    private float _EaseInoutCos(float t)
    {
        // Smooth at both ends; at t=0.5 it gives 0.5.
        return (1.0f - Mathf.Cos(t * Mathf.PI)) / 2f;
    }
    // ease:_InCos - なめらかに立ち上がる
    // 引数:	t = 現在値
    // 返値:	f(t) = y値
    // 備考:	０になると y=0, １になると y=1 を返す
    private float _EaseInCos(float t)
    {
        return 1.0f - Mathf.Cos(t * Mathf.PI / 2);
    }
    // ease:_OutCos - なめらかに減速する
    // 引数:	t = 現在値
    // 返値:	f(t) = y値
    // 備考:	０になると y=0, １になると y=1 を返す
    private float _EaseOutCos(float t)
    {
        return Mathf.Sin(t * Mathf.PI / 2);
    }
    // ease:_Sin - 山なりのカーブ
    // 引数:	t = 現在値
    // 返値:	f(t) = y値
    // 備考:	０になると y=0, １になると y=0 を返す
    private float _EaseSin(float t)
    {
        // Returns to 0 at t=1, so with moveBy the object ends back at the start before the final
        // snap.
        return Mathf.Sin(t * Mathf.PI);
    }
    // ease:_Const - 定値を返す
    // 引数:	t = 現在値
    // 返値:	f(t) = 1
    private float _EaseConst(float t)
    {
        // Gives full effect from the first frame; with moveBy it jumps straight to the target.
        return 1f;
    }
}
