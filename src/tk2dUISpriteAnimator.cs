/*
 * Advances sprite animation each LateUpdate by tk2dUITime.deltaTime, which divides out
 * Time.timeScale.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/Core/tk2dUISpriteAnimator")]
public class tk2dUISpriteAnimator : tk2dSpriteAnimator {
	public override void LateUpdate() {
		UpdateAnimation(tk2dUITime.deltaTime);
	}
}
