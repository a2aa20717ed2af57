/*
 * On click, rotates the assigned cannon by step, and does nothing if no cannon is set.
 */
using UnityEngine;

public class DoCannonRotate : MonoBehaviour {
	public CannonScript objCannon;
	public float step;
	
	public void OnClick () {
		if(objCannon != null) {
			objCannon.RotateBy(step);
		}
	}
}
