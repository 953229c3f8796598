/*
 * Base for sound objects: Awake adds an AudioSource, and Update copies the volume field into it
 * every frame, so fades take effect only while Update runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;


// 音声の再生

public class SoundEntity : BuMonoBehaviour {
	protected AudioSource audioSource;
	const float initVolume = 1.0f;
	float volume = initVolume;

	public virtual void Awake(){
		audioSource = gameObject.AddComponent<AudioSource>();
	}

	public void MixerGroup(AudioMixer am, string n){
		// Takes the first matching group; with no match the index throws.
		audioSource.outputAudioMixerGroup = am.FindMatchingGroups (n) [0];
	}

	public void VolumeInitialize(){
		volume = initVolume;
		audioSource.volume = volume;
	}

	public void FadeOut(float dt){
		StopCoroutine ("_FadeIn");
		StartCoroutine ("_FadeOut", dt);
	}

	IEnumerator _FadeOut(float dt){
		// The rate scales with the current volume, so from 0.8 over 2 s it falls by 0.4 per
		// second.
		dt = volume / dt;
		while (volume > 0) {
			volume -= dt * Time.deltaTime;
			yield return Sleep(0);
		}
		volume = 0;
		audioSource.Stop ();
	}

	public void FadeIn(float dt){
		StopCoroutine ("_FadeOut");
		volume = 0;
		audioSource.Play ();
		StartCoroutine ("_FadeIn", dt);
	}

	IEnumerator _FadeIn(float dt){
		dt = 1 / dt;
		while (volume < 1) {
			volume += dt * Time.deltaTime;
			yield return Sleep(0);
		}
		volume = 1;
	}

	public virtual void Update() {

		audioSource.volume = volume;
	}
}
