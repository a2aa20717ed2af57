/*
 * Each frame, aligns every active child's up vector with the main camera's, or with this
 * transform's own when there is no main camera. On every third physics step, it spins the parent
 * by angle degrees about its forward axis.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PinsAnimRotate : MonoBehaviour 
{
	public float angle = 0;
	
	private Transform parentTrans;
	private Transform cameraTrans;
	
	private int updateCount = 0;
	
	public virtual void Awake ()
	{
		parentTrans = transform;
		if(Camera.main != null)
			cameraTrans = Camera.main.transform;
		else
			cameraTrans = transform;
	}
	
	public virtual void Start () // Start has to be called for multi levels to work
	{
		StartCoroutine("CustomUpdate");
	}
	
	public virtual IEnumerator CustomUpdate ()
	{
		while(true)
		{
			foreach ( Transform childTrans in parentTrans )
			{
				// Scanning stops at the first child that is already aligned, so children after it
				// are not touched that frame.
				if(childTrans.up == cameraTrans.up)
					break; // For performance
				if(childTrans.gameObject.active)
					childTrans.up = cameraTrans.up;
			}
		
			yield return null;
		}
	}

	public virtual void FixedUpdate()  // Updated at a fixed rate by physics engine.
	{
		if((updateCount % 3) == 0 && angle != 0 && parentTrans.gameObject.active)
		{
			parentTrans.Rotate(parentTrans.forward, angle);
		}
		// Wrapping at 30000, a multiple of 3, keeps the every-third-step cadence unbroken.
		updateCount++;
		if(updateCount >= 30000)
			updateCount = 0;
	}
}
