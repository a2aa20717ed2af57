/*
 * Places copies of fillTemplate along this object's CRSpline: an optional start cap at parameter
 * 0, numMiddleObjects evenly spaced between, and an optional end cap at 1. Slots are numbered 1
 * for the start cap, 2 to numMiddleObjects+1 for the middles, and numMiddleObjects+2 for the end
 * cap. These numbers stay fixed whether or not the caps are on, and any slot listed in
 * indexDisablePinCreation is skipped. Each copy is parented here and can be banked along the
 * spline and reset to an undefined pin. The gizmo pass draws the same slots as wire spheres.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(CRSpline))]
public class PinsMakeObjPath : MonoBehaviour 
{
	public GameObject fillTemplate;
	public int numMiddleObjects = 1;
	public bool capStart = true;
	public bool capEnd = true;
	public bool bank = false;
	public bool setPinUndefinedTag = true;
	public int[] indexDisablePinCreation;
	
	// Editor only
	Color sceneViewDisplayColor = new Color(1, 1, 0, 0.75f);
	float gizmoPinRadius = 0.4f;
	
	public virtual void DrawGizmos(bool selected)
	{
		if (selected)
			Gizmos.color = new Color (1, 1, 1, 0.75f);
		else
			Gizmos.color = sceneViewDisplayColor;
	
		GUIStyle fontStyle = new GUIStyle("TextField");
		fontStyle.normal.textColor = new Color(0f , 0f, 0f);
		fontStyle.fontSize = 20;
		
		Vector3 pos = new Vector3();
		
		CRSpline spline = (CRSpline) transform.GetComponent(typeof(CRSpline));
		if(spline == null)
			return;
		
		if(capStart)		
			if(CanCreatePin(1))
			{
				pos = spline.Interp(0.0f);
				Gizmos.DrawWireSphere(pos, gizmoPinRadius);
			}
		
		for (int m = 1; m <= numMiddleObjects; ++m)
		{
			if(CanCreatePin(m + 1))
			{
				// Middles split the parameter range into numMiddleObjects+1 equal steps. For
				// example, 3 middles sit at 0.25, 0.5 and 0.75, leaving 0 and 1 for the caps.
				float percent = 1.0f / (numMiddleObjects + 1.0f) * m;
				pos = spline.Interp(percent);
				Gizmos.DrawWireSphere(pos, gizmoPinRadius);
			}
		}

		if(capEnd)
			if(CanCreatePin(numMiddleObjects + 2))
			{
				pos = spline.Interp(1.0f);
				Gizmos.DrawWireSphere(pos, gizmoPinRadius);
			}
	}
	
	public virtual void OnDrawGizmosSelected()
	{
		DrawGizmos(true);
	}
	
	public virtual void OnDrawGizmos()
	{
		DrawGizmos(false);
	}
	
	public virtual void Start()
	{
		// Check template
		if(fillTemplate == null)
			return;
		
		// Init vars
		Vector3 pos = new Vector3();
		GameObject objFill = null;
		
		// Get ref to spline
		CRSpline spline = (CRSpline) transform.GetComponent(typeof(CRSpline));
		// Without a spline nothing is spawned.
		if(spline == null)
			return;
		
		// Calc start
		if(capStart)
			if(CanCreatePin(1))
			{
				pos = spline.Interp(0.0f);
				objFill = (GameObject)Object.Instantiate(fillTemplate);
				objFill.transform.parent = transform;
				objFill.transform.position = pos;
				
				if(bank)
					objFill.transform.up = spline.Velocity(0.0f).normalized;
				
				// Enable/disable stuff here
				if(setPinUndefinedTag)
				{
					// While setPinUndefinedTag is set, fillTemplate must carry an ObjPin, because
					// the as-cast result on the next line is dereferenced directly.
					objFill.tag = "PinUndefined";
					(objFill.GetComponent(typeof(ObjPin)) as ObjPin).pinType = tPinType.Undefined;
				}
			}
		
		// Calc middle pins/fills
		for (int m = 1; m <= numMiddleObjects; ++m)
		{
			if(CanCreatePin(m + 1))
			{
				float percent = 1.0f / (numMiddleObjects + 1.0f) * m;
				pos = spline.Interp(percent);
				objFill = (GameObject)Object.Instantiate(fillTemplate);
				objFill.transform.parent = transform;
				objFill.transform.position = pos;
				
				if(bank)
					objFill.transform.up = spline.Velocity(percent).normalized;
				
				// Enable/disable stuff here
				if(setPinUndefinedTag)
				{
					objFill.tag = "PinUndefined";
					(objFill.GetComponent(typeof(ObjPin)) as ObjPin).pinType = tPinType.Undefined;
				}
			}
		}
		
		// Calc end
		if(capEnd)
			if(CanCreatePin(numMiddleObjects + 2))
			{
				pos = spline.Interp(1.0f);
				objFill = (GameObject)Object.Instantiate(fillTemplate);
				objFill.transform.parent = transform;
				objFill.transform.position = pos;
				
				if(bank)
					objFill.transform.up = spline.Velocity(1.0f).normalized;
				
				// Enable/disable stuff here
				if(setPinUndefinedTag)
				{
					objFill.tag = "PinUndefined";
					(objFill.GetComponent(typeof(ObjPin)) as ObjPin).pinType = tPinType.Undefined;
				}
			}
	}

	public virtual bool CanCreatePin(int idx)
	{
		// A null or empty list allows every slot.
		if(indexDisablePinCreation == null || indexDisablePinCreation.Length == 0)
			return true;
		
		foreach(int disabler in indexDisablePinCreation)
		{
			if(disabler == idx)
				return false;
		}
		
		return true;
	}
}
