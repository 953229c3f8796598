/*
 * Data objects that each describe one animation step (wait, speed change, relative move, parabolic
 * jump, relative rotation, shake or callback), plus sequence and parallel containers that nest
 * them. BuAction picks the runner by the kind field each constructor passes to the base, then
 * casts the entity to the matching subclass, so a subclass must pass its own kind. Durations are
 * scaled by BuAction's per-object and global speed factors; sequence, parallel, speed and call use
 * 0 because they either take their time from their children or do not wait.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * アクション一覧
 * 
 * wait 	: 待ち
 * moveBy 	: 現在位置からの相対移動
 * jumpBy	: 現在位置からの相対の放物線ジャンプ
 * rotateBy	: 現在角度からの回転移動
 * call		: 独自関数の呼び出し
 * sequence	: 配列を順次実行
 * parallel	: 配列を並列に実行
 */


// アクション要素のクラス
public class BuActionEntity
{
    /// <summary>
    /// Seconds before speed scaling; the step advances t by Time.deltaTime divided by the scaled
    /// dt, so a 0 here makes a timed step end after one frame.
    /// </summary>
    public float dt;                  // 時間
    public BuActionKind kind;         // アクション種別（BuActionKind）
    /// <summary>
    /// Turned into a curve by BuAction._SetEase; any kind that switch does not list falls back to
    /// linear.
    /// </summary>
    public BuEase easeKind;          // イージング種別
    public BuActionEntity(float _dt, BuActionKind _kind, BuEase _easeKind)
    {
        dt = _dt;
        kind = _kind;
        easeKind = _easeKind;
    }
    public BuActionEntity(float _dt, BuActionKind _kind)
    {
        dt = _dt;
        kind = _kind;
        easeKind = BuEase.linear;
    }
};

public class BuWait : BuActionEntity
{
    public BuWait(float _dt) : base(_dt, BuActionKind.wait) { }
};

public class BuSpeed : BuActionEntity
{
    /// <summary>
    /// Stored as BuAction's per-object _speed, which multiplies the duration of every later timed
    /// step on that object: speed 2 turns a 1-second move into 2 seconds.
    /// </summary>
    public float speed;                 // 補間速度倍率
    public BuSpeed(float _sp) : base(0f, BuActionKind.speed) {
        speed = _sp;
    }
};

public class BuMoveBy : BuActionEntity
{
    /// <summary>
    /// An offset, not a point: BuAction adds it to transform.position when the step starts.
    /// </summary>
    public Vector3 targetPos; // 目標位置x,y,z
    public BuMoveBy(float _dt, Vector3 tp, BuEase _easeKind)
        : base(_dt, BuActionKind.moveBy, _easeKind)
    {
        targetPos = tp;
    }
    public BuMoveBy(float _dt, Vector3 tp)
        : base(_dt, BuActionKind.moveBy)
    {
        targetPos = tp;
    }
};

public class BuRotateBy : BuActionEntity
{
    /// <summary>
    /// Multiplied on the right of the starting localRotation (sr * q), so the turn is about the
    /// object's own local axes.
    /// </summary>
    public Quaternion targetQuat; // 目標回転量
    public BuRotateBy(float _dt, Quaternion _q, BuEase _easeKind)
        : base(_dt, BuActionKind.rotateBy, _easeKind)
    {
        targetQuat = _q;
    }
    public BuRotateBy(float _dt, Quaternion _q)
        : base(_dt, BuActionKind.rotateBy)
    {
        targetQuat = _q;
    }
    public BuRotateBy(float _dt, float _z, BuEase _easeKind)
        : base(_dt, BuActionKind.rotateBy, _easeKind)
    {
        Quaternion q;
        q = Quaternion.identity;
        // Euler angles on identity give a pure Z turn, e.g. _z = 90 is a quarter turn about Z.
        q.eulerAngles = new Vector3(0, 0, _z);
        targetQuat = q;
    }
    public BuRotateBy(float _dt, float _z)
        : base(_dt, BuActionKind.rotateBy)
    {
        Quaternion q;
        q = Quaternion.identity;
        // This overload rotates by +_z degrees, as the eased overload does.
        q.eulerAngles = new Vector3(0, 0, _z);
        targetQuat = q;
    }
};

public class BuJumpBy : BuActionEntity
{
    public Vector3 targetPos; // 目標位置x,y,z
    /// <summary>
    /// Added to y as h·|sin(πt)|, so the lift is 0 at both ends and the full h halfway through the
    /// time.
    /// </summary>
    public float h;           // 放物線の高さ
    public BuJumpBy(float _dt, Vector3 tp, float _h, BuEase _easeKind)
        : base(_dt, BuActionKind.jumpBy, _easeKind)
    {
        targetPos = tp;
        h = _h;
    }
    public BuJumpBy(float _dt, Vector3 tp, float _h)
        : base(_dt, BuActionKind.jumpBy)
    {
        targetPos = tp;
        h = _h;
    }
    /// <summary>
    /// Jump on the spot: zero offset, only the arc.
    /// </summary>
    public BuJumpBy(float _dt, float _h)
        : base(_dt, BuActionKind.jumpBy)
    {
        targetPos = Vector3.zero;
        h = _h;
    }
};

public class BuCall : BuActionEntity
{
    /// <summary>
    /// Invoked synchronously when BuAction reaches this step.
    /// </summary>
    public _BuActionCall _call;   // 呼び出すデリゲート
    public BuCall(_BuActionCall _c) : base(0f, BuActionKind.call) { _call = _c;}
};

public class BuShake : BuActionEntity
{
    public float amplitude;       // 揺れ幅
    public float frequency;       // 揺れ周期　※大きいほど早い
    public BuShake(float _dt, float _amplitude, float _frequency, BuEase _easeKind)
        : base(_dt, BuActionKind.shake, _easeKind)
    {
        amplitude = _amplitude;
        frequency = _frequency;
    }
    public BuShake(float _dt)
        : base(_dt, BuActionKind.shake)
    {
        // Perlin noise lies roughly in 0..1 and is shifted by -0.5, so an amplitude of 32 keeps
        // the offsets within about ±16.
        amplitude = 32;
        frequency = 0.1f;
    }
};

public class BuSequence : BuActionEntity
{
    /// <summary>
    /// BuAction starts each child only after the previous one's indent count has dropped back.
    /// </summary>
    public List<BuActionEntity> sequence = new List<BuActionEntity>(); // 配列
    public BuSequence() : base(0f, BuActionKind.sequence) { }
    public BuSequence(List<BuActionEntity> _act) : base(0f, BuActionKind.sequence)
    {
        // The list reference is kept, not copied, so a later Add also changes the caller's list.
        sequence = _act;
    }
    public void Add(BuActionEntity act) { sequence.Add(act); }
};

public class BuParallel : BuActionEntity
{
    /// <summary>
    /// All children start in the same frame, and this entry finishes right after that; an enclosing
    /// sequence still waits, because each child holds its own indent count.
    /// </summary>
    public List<BuActionEntity> parallel = new List<BuActionEntity>(); // 配列
    public BuParallel() : base(0f, BuActionKind.parallel) { }
    public BuParallel(List<BuActionEntity> _act) : base(0f, BuActionKind.parallel)
    {
        parallel = _act;
    }
    public void Add(BuActionEntity act) { parallel.Add(act); }
};
