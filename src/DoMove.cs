/*
 * On click, uses iTween with an exponential ease-out to tween target, or this transform if target
 * is unset, to an offset from its parent's world position.
 */
using UnityEngine;

public class DoMove : MonoBehaviour {
	public Transform target;
	public bool doMoveX;
	public float moveX;
	public bool doMoveY;
	public float moveY;
	public bool ignoreTimeScale;
	
	public void OnClick () {
		Transform t = (target != null ? target : transform);
		// Offsets are added to the parent's position, not the object's own, so t must have a
		// parent.
		float x = t.parent.position.x;
		float y = t.parent.position.y;
		
		// Both axes move when both offsets are nonzero or both flags are set; otherwise x is
		// checked, then y. For example, moveX 2, moveY 0, doMoveX false and doMoveY true moves
		// only x, because the second test matches first.
		if((moveX != 0 && moveY != 0) || (doMoveX && doMoveY))
			iTween.MoveTo(t.gameObject, iTween.Hash(
			"x", moveX + x,
			"y", moveY + y,
   			"easeType", "easeOutExpo",
   			"loopType", "none",
   			"delay", 0f,
   			"ignoreTimeScale", ignoreTimeScale));
		else if(moveX != 0 || doMoveX)
			iTween.MoveTo(t.gameObject, iTween.Hash(
			"x", moveX + x,
   			"easeType", "easeOutExpo",
   			"loopType", "none",
   			"delay", 0f,
   			"ignoreTimeScale", ignoreTimeScale));
		else if(moveY != 0 || doMoveY)
			iTween.MoveTo(t.gameObject, iTween.Hash(
			"y", moveY + y,
   			"easeType", "easeOutExpo",
   			"loopType", "none",
   			"delay", 0f,
   			"ignoreTimeScale", ignoreTimeScale));
	}
}
