namespace Status {
public enum ActorState {
	/// <summary>
	/// normal is zero, so a new ActorState starts as normal.
	/// </summary>
	normal,
	dead,//      dead
	poison,//       bad
	berserk,//       good
}
}
