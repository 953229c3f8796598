/*
 * Base behaviour with two independently pausable waits. Sleep counts dt down with Time.deltaTime
 * and freezes while the static _isPause1 is set, and Sleep2 does the same with _isPause2, so each
 * flag halts only the coroutines waiting on its own method. The Create variants start the wait as
 * a separate coroutine and return its handle.
 */
using UnityEngine;
using System.Collections;

/**
 * Unityのエディタ上でタイムスケールが変更されたときに独立して動かせるように特別なMonoBehaviourを定義してみた
 */
public class BuMonoBehaviour : MonoBehaviour
{
    // ポーズ１（void Update()関連）

    // 処理を一時停止する
    public static bool _isPause1 = false;

    // 指定時間だけ処理を停止する
    public IEnumerator Sleep(float dt = 0f)
    {
        // The loop keeps yielding while paused even when dt is 0, so a zero wait still blocks
        // during a pause.
        while (dt > 0f || _isPause1) {
            if (!_isPause1)
            {
                dt -= Time.deltaTime;
            }
            yield return null;
        }
    }
    public Coroutine CreateSleep(float dt = 0f)
    {
        return StartCoroutine(Sleep(dt));
    }

    // ポーズ２（void Update()関連）

    public static bool _isPause2;
    // 指定時間だけ処理を停止する
    public IEnumerator Sleep2(float dt = 0f)
    {
        while (dt > 0f || _isPause2) {
            if (!_isPause2)
            {
                dt -= Time.deltaTime;
            }
            yield return null;
        }
    }
    public Coroutine CreateSleep2(float dt = 0f)
    {
        return StartCoroutine(Sleep2(dt));
    }
}
