/*
 * Spawns numberOfObjects copies of pinTemplate evenly around a circle of the given radius in this
 * object's local XY plane. Each copy is parented here, tagged PinUndefined and given an Undefined
 * ObjPin type, and any 1-based slot listed in indexDisablePinCreation is skipped. The gizmo
 * methods draw the same slots as wire spheres, white when selected and yellow otherwise.
 */
using UnityEngine;

[System.Serializable]
public class PinsMakeCircle : MonoBehaviour 
{
	public float radius;
	public int numberOfObjects;
	public PhysicMaterial normalPinPhysMat;
	public GameObject pinTemplate;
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

		// Creation
		for(int i = 0; i < numberOfObjects; i++)	
		{
			if(CanCreatePin(i+1))
			{
				// Angles start at π/2 and x is negated, so slots run clockwise from the top. With
				// 4 objects and radius 2, slots 1 to 4 land at (0,2), (2,0), (0,-2) and (-2,0) in
				// local space.
				float angle = i * Mathf.PI * 2 / numberOfObjects + Mathf.PI * 0.5f;
				Vector3 pos = new Vector3(-Mathf.Cos(angle), Mathf.Sin(angle), 0.0f) * radius;
				pos = transform.TransformPoint(pos);
				Gizmos.DrawWireSphere(pos, gizmoPinRadius);
			}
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
		GameObject objPin = null;
		
		for(int i = 0; i < numberOfObjects; i++)
		{
			if(CanCreatePin(i+1))
			{
				float angle = i * Mathf.PI * 2 / numberOfObjects + Mathf.PI * 0.5f;
				Vector3 pos = new Vector3(-Mathf.Cos(angle), Mathf.Sin(angle), 0.0f) * radius;
				
				objPin = (GameObject) Object.Instantiate(pinTemplate);
				(objPin.GetComponent(typeof(ObjPin)) as ObjPin).pinType = tPinType.Undefined;
				objPin.transform.parent = transform;
				
				pos = transform.TransformPoint(pos);
				objPin.transform.position = pos;
				
				objPin.tag = "PinUndefined";
			}
		}
	}
	
	/// <summary>
	/// idx is 1-based, matching the i+1 passed by callers, and a duplicate entry has no extra
	/// effect.
	/// </summary>
	public virtual bool CanCreatePin(int idx)
	{
		foreach(int disabler in indexDisablePinCreation)
		{
			if(disabler == idx)
				return false;
		}
		
		return true;
	}
}
