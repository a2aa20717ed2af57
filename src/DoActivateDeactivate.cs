/*
 * DoActivate sets the active state of target, or of this object when target is null, and all its
 * children, to doActivate.
 */
using UnityEngine;

public class DoActivateDeactivate : MonoBehaviour {
	public GameObject target;
	public bool doActivate;
	
	public void DoActivate () {
		if(target != null) {
			target.gameObject.SetActiveRecursively(doActivate);
		}
		else {
			gameObject.SetActiveRecursively(doActivate);
		}
	}
}
