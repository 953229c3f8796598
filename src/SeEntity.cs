/*
 * Plays a one-shot effect, deferring each Play request to Update so that playbacks start at least
 * 0.0625 s apart.
 */
using UnityEngine;

public class SeEntity : SoundEntity {
	float wait;
	bool isSetup;
	float initWait = 0.0625f;

	public override void Awake() {
		base.Awake();
		isSetup = false;
		wait = 0f;
	}

	public void Initialize(AudioClip _clip){
		audioSource.clip = _clip;
		audioSource.loop = false;
		audioSource.playOnAwake = false;
		name = _clip.name;
		VolumeInitialize();
	}
	
	public void Play(){
		isSetup = true;
	}

	public override void Update(){
		base.Update();

		wait -= Time.deltaTime;
		// Requests made while the gap runs merge into one playback once it ends.
		if (isSetup && wait < 0) {
			audioSource.Play ();
			wait = initWait;
			isSetup = false;
		}
	}
}
