/*
 * Each click toggles the "shadow" child of every ObjPin under Board, inactive pins included,
 * between scale 0.2 and scale 1.2. The first click shrinks them.
 */
using UnityEngine;

[System.Serializable]
public class DoDisableEnableShadows : MonoBehaviour 
{
	private bool clickOnOff = false;
	
	public virtual void OnClick()
	{
		clickOnOff = !clickOnOff;
		
		GameObject boardObj = GameObject.Find("Board");
		Component[] pins = boardObj.GetComponentsInChildren(typeof(ObjPin), true);
		Transform shadowTrans;
		
		foreach(ObjPin pin in pins)
		{
			shadowTrans = pin.transform.Find("shadow");
			if(clickOnOff)
				shadowTrans.localScale = new Vector3(0.2f, 0.2f, 1);
			else
				shadowTrans.localScale = new Vector3(1.2f, 1.2f, 1);
		}
	}
}
