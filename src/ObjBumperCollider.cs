/*
 * Forwards collisions on this collider to the linked ObjBumper, which applies the kick and blink.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjBumperCollider : MonoBehaviour
{
	public ObjBumper	rootBumper;
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		if (rootBumper != null)
			rootBumper.OnBallCollisionEnter(collision);
	}
}
