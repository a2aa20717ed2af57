/*
 * Slides each transform in objList by moveTo over time seconds after a click, driven by a
 * per-frame coroutine started in Start. OnClick arms the timer and sets firstPass. On the next
 * frame, start and end positions are captured from wherever each object is at that moment.
 */
using UnityEngine;
using System.Collections;

public class DoMoveObject : MonoBehaviour {
	public Transform[] objList;
	public Vector3 moveTo;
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
					
					// Positions are captured only on the first animated frame, so a click during a
					// move restarts from the current position.
					if(firstPass) {
						origem[idx] = obj.localPosition;
						destino[idx] = obj.localPosition + moveTo;
					}
					
					
					// The final frame snaps each object exactly to its destination.
					if(lerpTime <= 0)
						obj.localPosition = destino[idx];
					else
						obj.localPosition = Vector3.Lerp(origem[idx], destino[idx], 1.0f - lerpTime/time);
					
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
