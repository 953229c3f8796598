/*
 * Test hook that logs the name from parameter row 1, then the name of a new actor built from row
 * 2.
 */
using Status;
using UnityEngine;

public class ActorTest : MonoBehaviour {
    public Actor actor;

	void Start () {
        Parameter p = Database.CreateParameter(1);
        Debug.Log(p.name);

        actor = new Actor(2);
        Debug.Log(actor.parameter.name);
	}
	

	void Update () {
		
	}
}
