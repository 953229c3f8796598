/*
 * Plays the attached AudioSource once, 0.1 seconds after start; Start is a coroutine so it can
 * wait first.
 */
using UnityEngine;
using System.Collections;

public class AudioPlay : MonoBehaviour
{
    AudioSource audioSource;

    IEnumerator Start ()
    {
        yield return new WaitForSeconds(0.1f);
        audioSource = GetComponent<AudioSource>();
        audioSource.Play();
    }
	
	void Update ()
    {
	
	}
}
