/*
 * Declares two plain enumerations: one of action kinds, including sequence and parallel, and one
 * of easing curve names.
 */
using UnityEngine;

public enum BuActionKind{
	wait,
	speed,
	call,
	moveTo,
	moveBy,
	jumpTo,
	jumpBy,
	rotateTo,
	rotateBy,
	shake,
	sequence,
	parallel,
}
public enum BuEase {
	linear,
	inoutCubic,
	inCubic,
	outCubic,
	inoutCos,
	inCos,
	outCos,
	Sin,
	Const
}
