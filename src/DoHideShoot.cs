/*
 * On click, tweens the parent object 4 units down from its current position with an exponential
 * ease-out.
 */
using UnityEngine;

public class DoHideShoot : MonoBehaviour {
	
	public void OnClick () {
		iTween.MoveBy(transform.parent.gameObject, iTween.Hash(
		"y", -4,
   		"easeType", "easeOutExpo",
   		"loopType", "none",
   		"delay", 0f
		));
	}
}
