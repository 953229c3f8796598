namespace Status {
/// <summary>
/// Values count from zero in declaration order; reordering members changes stored values.
/// </summary>
public enum TargetType {
	playerSingle,//     single
	playerSelf,//       self
	playerParty,//      group
	enemySIngle,//      enemySingle
	enemyParty,//     enemyGroup
	enemyRandom,//     enemyRandom
}
}
