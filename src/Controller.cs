/*
 * Moves the object one tile per request in a coroutine loop. Other code sets movingDir, the map
 * narrows it to an allowed direction, and the loop either slides to the next tile or plays a short
 * bump against a wall. isMoving, moveCount and the broadcast SetCharDir tell other components what
 * happened.
 */
using UnityEngine;
using System.Collections;

public class Controller : BuAction {
	
	public	float speed = 10.0f;
	[Header("Option")]
	public	float dz;
	public	bool	isBoundable = true;
	
	protected	Map.MapProvider	map;
	protected	int	moveCount;
	
	[HideInInspector]
	public	bool	isMoving;
	[HideInInspector]
	public	bool	isAction;
	[HideInInspector]
	public	Dir8 movingDir;
	
	/// <summary>
	/// Finds the object named map; the coroutine loop needs it before its first step.
	/// </summary>
	public	virtual void Start()
	{
		map	= GameObject.Find("map").GetComponent<Map.MapProvider>();
		StartCoroutine("Move");
	}
	
	/// <summary>
	/// Restarts the loop on re-enable; map is still null before Start, which prevents a second loop
	/// from starting at the same time.
	/// </summary>
	void OnEnable()
	{
		if (map != null) {
			StopCoroutine("Move");
			StartCoroutine("Move");
		}
	}
	
	IEnumerator Move()
	{
		Coroutine	sleep = CreateSleep(0);
		for (;;) {
			
			// While the game waits, the loop idles one sleep per pass and keeps any pending
			// direction.
			if (GameState.IsWait()) {
				yield return sleep;
				continue;
			}
			
			// Another action holds the object; movement waits until isAction clears.
			while (isAction) {
				yield return sleep;
			}
			
			Vector3 cp = transform.position;
			// The map returns the direction that is allowed from here, or Neutral, which skips the
			// step.
			movingDir = map.Movable(movingDir, cp);
			
			if (movingDir != Dir8.Neutral) {
				
				float	t = 0f;
				isMoving = true;
				
				// Dash makes the step 4.5 times faster: at speed 10 a tile takes 0.1 seconds, or
				// about 0.022 seconds while dashing.
				float	skipSpeed = InputManager.Fdash ? 4.5f : 1f;
				
				Vector3 tp = cp +  Map.Tile.DirVector(movingDir);
				
				// The facing is sent before the move, so CharDir and Battle turn even when the way
				// is blocked.
				BroadcastMessage("SetCharDir", movingDir, SendMessageOptions.DontRequireReceiver);
				
				// The target tile can't be passed.
				if (!map.IsThrough(tp)) {
					// The bump plays only on floor tiles and never downward: the object moves 0.3
					// tile forward and back, about 0.05 seconds each way at rate 20, and then
					// snaps to its start.
					if (isBoundable && map.IsFloor(cp)) {
						if (movingDir != Dir8.Down) {
							tp = cp + Map.Tile.DirVector(movingDir) * 0.3f;
							while (t < 1.0f) {
								t += 20f * Time.deltaTime;
								transform.position = Vector3.Lerp(cp, tp, t);
								yield return sleep;
							}
							t = 0f;
							while (t < 1.0f) {
								t += 20f * Time.deltaTime;
								transform.position = Vector3.Lerp(tp, cp, t);
								yield return sleep;
							}
							transform.position = cp;
						}
					}
					else {
						// Otherwise a blocked step just costs one sleep.
						yield return sleep;
					}
				}
				else {
					while (t < 1f) {
						t += speed * Time.deltaTime * skipSpeed;
						transform.position = Vector3.Lerp(cp, tp, t);
						yield return sleep;
					}
					// Snaps exactly onto the tile, because t can overshoot past 1.
					transform.position = tp;
				}
				// A blocked attempt also counts in moveCount, and the request is cleared, so each
				// direction set yields one step.
				isMoving = false;
				moveCount += 1;
				movingDir = Dir8.Neutral;
			}
			
			yield return sleep;
		}
	}
	
	/// <summary>
	/// Stops the loop before teleporting, so an unfinished interpolation can't pull the object
	/// back, and then starts a fresh loop.
	/// </summary>
	public	void	PositionSetup(Transform t)
	{
		StopCoroutine("Move");
		transform.position = t.position;
		StartCoroutine("Move");
	}
}
