/*
 * Plays one clip on an object kept across scene loads; Initialize must run before any Play, since
 * it supplies the clip and the object's name.
 */
using UnityEngine;

public class JingleEntity : SoundEntity {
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
		// Looping stays off after this call, and the returned clip length lets a caller wait for
		// the end.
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
		Destroy (gameObject, dt);
	}
}
