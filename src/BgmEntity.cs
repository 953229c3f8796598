/*
 * Plays one music clip on an object kept across scene loads, with an instant or faded start and
 * stop, and destroys the object when stopped.
 */
using UnityEngine;

public class BgmEntity : SoundEntity {
	public override void Awake() {
		DontDestroyOnLoad(this);
		base.Awake();
	}

	public void Initialize(AudioClip _clip){
		audioSource.clip = _clip;
		audioSource.loop = true;
		audioSource.playOnAwake = false;
		name = _clip.name;
	}

	public void Play(){
		VolumeInitialize();
		audioSource.Play();
	}

	public float PlayOneshot(){
		audioSource.loop = false;
		VolumeInitialize();
		audioSource.Play();
		return audioSource.clip.length;
	}

	public void PlayDelayed(float dt){
		VolumeInitialize();
		audioSource.PlayDelayed(dt);
	}

	public void Play(float dt){
		FadeIn(dt);
	}

	public void Stop(){
		audioSource.Stop ();
		Destroy (gameObject);
	}

	public void Stop(float dt){
		FadeOut(dt);
		// Destroy is delayed by the fade time so the fade coroutine can finish before the object
		// goes.
		Destroy (gameObject, dt);
	}
}
