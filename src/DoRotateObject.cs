/*
 * Turns each transform in objList by rotateTo over time seconds after a click, driven by a
 * per-frame coroutine started in Start. OnClick arms the timer and sets firstPass, so the next
 * frame captures each object's current angles.
 */
using UnityEngine;
using System.Collections;

public class DoRotateObject : MonoBehaviour {
	public Transform[] objList;
	public Vector3 rotateTo;
	public float time = 1.0f;
	
	private float lerpTime;
	private bool firstPass;
	private Vector3[] origem;
	private Vector3[] destino;
	
	// Use this for initialization
	public void  Start () {
		origem = new Vector3[objList.Length];
		destino = new Vector3[objList.Length];
		
		StartCoroutine("CustomUpdate");
	}
	
	public IEnumerator CustomUpdate() {
		while(true) {
			yield return null;
			if(lerpTime > 0) {
				lerpTime -= Time.deltaTime;
				
				int idx = 0;
				Transform obj = null;
				
				for(idx = 0; idx < objList.Length; idx++) {
					obj = objList[idx];
					
					if(firstPass) {
						// localEulerAngles reads back in the 0 to 360 range, so a start angle of
						// -10 degrees is captured as 350.
						origem[idx] = obj.localEulerAngles;
						destino[idx] = obj.localEulerAngles + rotateTo;
					}
					
					
					if(lerpTime <= 0)
						obj.localEulerAngles = destino[idx];
					else
						obj.localEulerAngles = Vector3.Lerp(origem[idx], destino[idx], 1.0f - lerpTime/time);
					
				}
				
				firstPass = false;
			}
		}	
	}
	
	public void OnClick() {
		lerpTime = time;
		firstPass = true;
	}
}
