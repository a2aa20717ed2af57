/*
 * Swaps this object's material to reflect OpenFeintController state: matNotInitialized before
 * initialization, and matFeintOk once initialized with a user logged in. A coroutine started in
 * Start polls every frame.
 */
using System.Collections;
using UnityEngine;

public class CheckIfFeintIsEnabled : MonoBehaviour {
	public Material matNotInitialized = null;
	public Material matFeintOk = null;
	
	public void  Start () {
		gameObject.renderer.material = matNotInitialized;
		StartCoroutine("CustomUpdate");
	}
	
	public IEnumerator CustomUpdate() {
		while(true) {
			yield return null;
			// If the controller is initialized but no user is logged in, neither branch runs and
			// the current material stays. The sharedMaterial checks skip reassignment when the
			// material already matches.
			if(!OpenFeintController.IsInitialized() && gameObject.renderer.sharedMaterial != matNotInitialized)
				gameObject.renderer.material = matNotInitialized;
			else if(OpenFeintController.IsInitialized() && OpenFeintController.IsUserLoggedIn() && gameObject.renderer.sharedMaterial != matFeintOk)
				gameObject.renderer.material = matFeintOk;
		}
	}
}
