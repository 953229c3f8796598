/*
 * Spawns scenario interpreters as its children and counts them; GameState.isScenarioRunning stays
 * true until the count drops back to zero.
 */
using UnityEngine;

public class ScenarioCreator : BuMonoBehaviour {
	public static ScenarioCreator instance = null;
	public static int eventNum;

	public ScenarioEntity Setup(string m){
		ScenarioEntity ei = ScenarioEntity.Create(m);
		ei.gameObject.transform.parent = transform;
		eventNum++;
		GameState.isScenarioRunning = true;
		return ei;
	}

	public void DeleteEvent(){
		eventNum--;
		if(eventNum <= 0){
			GameState.isScenarioRunning = false;
			// Clamped so that an extra DeleteEvent cannot leave the count negative.
			eventNum = 0;
		}
	}

	void Awake(){
		GameState.isScenarioRunning = false;
		instance = this;
		eventNum = 0;
		Debug.Log("EventMan:awake");
	}
}
