/*
 * Five item categories, implicitly numbered 0 to 4 in declaration order.
 */
namespace Status {
public enum ItemType {
	supply,
	weapon,
	shield,
	armour,
	mask
}
}
