using UnityEngine;
using System.Collections;

[System.Serializable]
public class ObjPin : MonoBehaviour 
{
	// For scorecounter
	public tPinType pinType = tPinType.Undefined;
	public bool autoTag = true;
	private tPinType lastPinType = tPinType.Undefined;
	public bool advancedMode = false;
	public bool hitPreview = false;
	
	public ObjMessage[] onHitMessage;

	private bool hit = false;
	private float emissiveMult = 0.55f;
	private Color prevEmissive = Color.black;
	private string strEmissive = "_Emission";
	private Transform currentFace;
	public Transform[] faces;
	public Color[] colors;
	
	public virtual void Awake()
	{
		updateType(); // OnEnable and Start are not called before Awake when using SpawnObjectAtTransform
	}
	
	public virtual void Start()
	{
		// Without a "Globals" object the polling coroutine never starts, so later pinType changes
		// are not applied.
		if(!GameObject.Find("Globals"))
			return;
		updateType();
		StartCoroutine("PinUpdate");
	}

	public virtual void OnEnable()
	{
		updateType();
	}
	
	public virtual IEnumerator PinUpdate ()
	{
		while(true)
		{
			// Only updateType if type was changed by some script
			if(pinType != lastPinType)
			{
				lastPinType = pinType;
				updateType();
			}

			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public virtual void updateType()
	{
		// Pins with a "face/PlaneBack" child take their look from Globals.pinMat by type; others
		// switch between child face objects.
		Transform faceTransform = transform.Find("face/PlaneBack");
		if(faceTransform != null)
		{
			// pintype has its own texture
			faceTransform.renderer.material.CopyPropertiesFromMaterial(Globals.pinMat[(int)pinType]);
			currentFace = faceTransform;
		}
		else
		{
			// pintype doesn't have its own texture
			// disable ALL shadows of this type!
			Transform backPlane = transform.Find("PlaneBack");
			// Assumes a "PlaneBack" child exists when there is no "face/PlaneBack"; Find returns
			// null otherwise.
			backPlane.gameObject.SetActiveRecursively(false);
			foreach(Transform face in faces)
			{
				face.gameObject.SetActiveRecursively(false);
			}
			
			if(hit || hitPreview)
				currentFace = faces[(int)pinType + faces.Length/2];
			else
				currentFace = faces[(int)pinType];
			
			currentFace.gameObject.SetActiveRecursively(true);
		}
		
		// Update physics material 
		if(Globals.pinPhysMat != null)
			collider.material = Globals.pinPhysMat[(int)pinType];
	
		// Update tag
		if(autoTag && !hit)
			if(pinType != tPinType.Undefined)
				tag = "Pin";
			else
				tag = "PinUndefined";
	}
	
	public virtual void setGhost()
	{
		// The trigger flag marks a pin already ghosted, so repeat calls do nothing.
		if(!gameObject.collider.isTrigger)
		{
			// Convert to ghost pin 
			gameObject.collider.isTrigger = true;
		
			// Disable pin shadow
			Transform shadowTemp = gameObject.transform.Find("shadow/PlaneBack");
			if(shadowTemp != null)
				((Renderer)shadowTemp.gameObject.GetComponent(typeof(Renderer))).enabled = false;
		
			// Convert to ghost pin size
			gameObject.transform.Translate(0,0,0.65f);
			gameObject.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
		
			// Change special FX
			DoFlipCoin objDoFlipCoin = (DoFlipCoin)currentFace.gameObject.GetComponent(typeof(DoFlipCoin));
			if(objDoFlipCoin != null)
			{
				objDoFlipCoin.gameObject.transform.rotation = Quaternion.identity; // For correct special FX
				objDoFlipCoin.turnAxis = new Vector3(0, 0, 1);
				objDoFlipCoin.turnDegree = -10;
			}
		}
	}
	
	public virtual bool getHit()
	{
		return hit;
	}
	
	public virtual void setHit(bool val)
	{
		// Repeated calls with the same value neither refresh the look nor resend messages.
		if(hit != val)
		{
			hit = val;
			
			updateType();
			
			// Send message to target objects
			if(onHitMessage.Length != 0)
				foreach(ObjMessage om in onHitMessage)
					if(om.target != null && om.message != null && om.message != string.Empty)
						om.target.SendMessage(om.message, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual Color getCurrentPinColor()
	{
		// Modulo wraps type indices past the colour count, e.g. type 5 with 4 colours gives
		// colors[1]; an empty colors array divides by zero.
		return colors[(int)pinType % colors.Length];
	}
	
	public virtual Color getPinColor(tPinType aPinType)
	{
		return colors[(int)aPinType % colors.Length];
	}
}
