/*
 * On click, turns on the cannon's kinetic-ball power-up if a cannon is assigned.
 */
using UnityEngine;

public class DoPowerUpKineticBall : MonoBehaviour {
	public CannonScript objCannon = null;
	
	public void OnClick () {
		if(objCannon != null) {
			objCannon.ActivateKineticBall(true);
		}
	}
}
