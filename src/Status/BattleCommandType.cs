/*
 * Five battle command choices, implicitly numbered 0 to 4 in declaration order.
 */
namespace Status {
public enum BattleCommandType {
	attack,
	skill,
	item,
	escape,
	cancel,
}
}
