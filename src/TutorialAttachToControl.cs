/*
 * Polls every frame until an object named findControlName exists, then reparents this object under
 * it, optionally moving it to that position plus offset, and stops polling.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialAttachToControl : MonoBehaviour {
	public string findControlName;
	public bool resetPosition;
	public Vector3 offset = Vector3.zero;
	
	// Use this for initialization
	public virtual void Start () {
		StartCoroutine("CustomUpdate");
	}
	
	public virtual IEnumerator CustomUpdate() {
		GameObject gameObj;
		
		while (true) {
			// An empty name or disabled component keeps polling without searching.
			if (findControlName != "" && enabled) {
				gameObj = GameObject.Find(findControlName);
				if (gameObj != null) {
					if (resetPosition) {
						transform.position = gameObj.transform.position + offset;
						transform.parent = gameObj.transform;
					} else {
						transform.parent = gameObj.transform;
					}
					yield break;
				}
			}
			
			//Didn't found the parent
			yield return null;
		}
	}
}
