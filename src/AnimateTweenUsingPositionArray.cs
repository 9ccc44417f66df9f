/*
 * Tweens this object with LeanTween to one of its stored positions, in local or world space, with
 * an optional completion callback.
 */
using System;
using UnityEngine;

public class AnimateTweenUsingPositionArray : MonoBehaviour {
	public Vector3[] positions;

	public void MoveToPostion(int index, bool local, float time, Action onComplete = null) {
		LTDescr tween = local ? LeanTween.moveLocal(gameObject, positions[index], time) : LeanTween.move(gameObject, positions[index], time);
		if (onComplete != null) {
			tween.setOnComplete(onComplete);
		}
	}
}
