/*
 * On click, fires the assigned cannon, and does nothing if no cannon is set.
 */
using UnityEngine;

public class DoShoot : MonoBehaviour {
	public CannonScript objCannon;
	
	public void OnClick () {
		if(objCannon != null) {
			objCannon.Shoot();
		}
	}
}
