/*
 * Tracks whose turn it is, player or enemy. PlayerEnd passes the turn to the enemy and EnemyEnd
 * passes it back; releasing the 0 key ends the enemy turn.
 */
using UnityEngine;

public class GameTurn : MonoBehaviour {
	private enum Turn {
		player,
		enemy
	};
	
	Turn turn;

	public void PlayerEnd () {
		this.turn = Turn.enemy;
	}

	public void EnemyEnd () {
		this.turn = Turn.player;
	}

	public bool IsPlayerTurn () {
		return this.turn == Turn.player;
	}

	void Start () {
		this.turn = Turn.player;
	}

	void Test () {
		if ( Input.GetKeyUp ( KeyCode.Alpha0 ) ) {
			EnemyEnd ();
		}
	}

	void Update () {
		Test ();
	}
}
