using UnityEngine;

public static class tk2dUITime {
	public static float deltaTime { get { return _deltaTime; } }

	static double lastRealTime;
	static float _deltaTime = 1.0f / 60.0f;
	
	public static void Init() {
		lastRealTime = Time.realtimeSinceStartup;
		_deltaTime = Time.maximumDeltaTime;
	}
	
	public static void Update() {
		float now = Time.realtimeSinceStartup;
		if (Time.timeScale < 0.001f) {
			// Min is to clamp under bad framerate conditions, to a resonable value
			// Since we're faking the timeScale, the clamp can be lower than Unity's maximumDeltaTime
			_deltaTime = Mathf.Min(1.0f / 15.0f, (float)(now - lastRealTime));
		}
		else {
			// Undo the scale: a 0.01 step at timeScale 0.5 becomes 0.02. The branch above avoids
			// dividing by near zero.
			_deltaTime = Time.deltaTime / Time.timeScale;
		}
		lastRealTime = now;
	}
}
