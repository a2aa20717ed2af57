/*
 * Recursively hides targetGameObject in OnShow_FrameFinish and reactivates it in
 * OnClose_FrameFinish. Either call throws if the target is unset.
 */
using UnityEngine;

public class CheckShowIfFrameFinishHide : MonoBehaviour {
	public GameObject targetGameObject;
	
	public void OnShow_FrameFinish() {
		targetGameObject.SetActiveRecursively(false);
	}
	
	public void OnClose_FrameFinish() {
		targetGameObject.SetActiveRecursively(true);
	}
}
