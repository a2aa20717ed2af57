/*
 * Clicking advances the linked credits display to its next page.
 */
using UnityEngine;

[System.Serializable]
public class DoShowNextCredit : MonoBehaviour
{
	public FinalCredits finalCredits;
	
	public virtual void OnClick()
	{
		if(finalCredits!=null) finalCredits.DoShowNextCredit();
	}
}
