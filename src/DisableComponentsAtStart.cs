/*
 * On Awake, deactivates this GameObject and every descendant, because GetComponentsInChildren
 * includes the root's own Transform; nothing happens if this component is disabled.
 */
using UnityEngine;

[System.Serializable]
public class DisableComponentsAtStart : MonoBehaviour 
{
	public GameObject[] objToDisable;
	
	public virtual void Awake()
	{
		DisableTree(gameObject);
	}

	public virtual void DisableTree(GameObject rootObj)
	{
		if(!enabled)
			return;
		
		Component[] children = rootObj.GetComponentsInChildren(typeof(Transform));
		foreach (Transform t in children)
		{
			t.gameObject.active = false;
		}
	}
}
