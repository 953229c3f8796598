/*
 * Static time-scale and pause settings: deltaTime1 and deltaTime2 scale Time.deltaTime by their
 * own factor, e.g. 0.016 × 0.5 = 0.008.
 */
using UnityEngine;
using System.Collections;

public class BuTime
{
    public static float _timeScale1 = 1f;
    public static float _timeScale2 = 1f;
    public static bool _Fpause1;
    public static bool _Fpause2;
    public static float deltaTime1 { get { return Time.deltaTime * _timeScale1; } }
    public static float deltaTime2 { get { return Time.deltaTime * _timeScale2; } }
    /// <summary>
    /// Counts down unscaled Time.deltaTime and holds while _Fpause1 is set; unlike the static
    /// members, this needs a BuTime instance.
    /// </summary>
    public IEnumerator Sleep(float dt = 0f)
    {
        while (dt > 0f || _Fpause1)
        {
            if (!_Fpause1)
            {
                dt -= Time.deltaTime;
            }
            yield return null;
        }
    }

}
