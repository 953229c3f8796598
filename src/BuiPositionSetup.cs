/*
 * Places the object at the world origin in Awake.
 */
using UnityEngine;

public class BuiPositionSetup : MonoBehaviour {
	public	Transform	cam;
	
	void	Awake()
	{
		transform.position = Vector3.zero;
	}
}
