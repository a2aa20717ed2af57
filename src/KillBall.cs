using System;
using UnityEngine;

[Serializable]
public class KillBall : MonoBehaviour
{
	/// <summary>
	/// Expects an object named "GameManager" carrying a BallManager.
	/// </summary>
	public virtual void OnDeath()
	{
		// Broadcast my death - DeBall is managed by swarm balls as well!
		BallManager ballManager = (BallManager)GameObject.Find("GameManager").GetComponent("BallManager");
		ballManager.KillBall(gameObject);	// If it's the 'master ball' it calls DeBall
	}
}
