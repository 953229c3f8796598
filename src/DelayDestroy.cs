/*
 * Destroys its GameObject delayTime seconds after Start, waiting on the Sleep inherited from
 * BuMonoBehaviour.
 */
using UnityEngine;
using System.Collections;

/**
 * DelayDestroy
 */
public class DelayDestroy : BuMonoBehaviour {
	
	public float delayTime = 1f;
	
	void Start()
	{
		StartCoroutine("_Destroy");
	}
	
	IEnumerator _Destroy()
	{
		yield return Sleep(delayTime);
		Destroy(gameObject);
	}
}
