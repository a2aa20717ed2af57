/*
 * Moves this object to the mouse position in world space and shows fingerTarget while Fire1 is
 * held. It skips all of this while a level loads, while the game is not ready, while a GUI screen
 * is open, or while scores are showing.
 */
using UnityEngine;

[System.Serializable]
public class Dedao : MonoBehaviour 
{
	public double zOffzet;
	public GameObject fingerTarget;
	public BallManager objBallManager;
	
	public Dedao()
	{
		zOffzet = -5;
	}

	public virtual void OFF_Update()
	{
		if(Application.isLoadingLevel)
			return;
		
		if(!Globals.IsReadyToPlay() || Globals.IsActiveScreenGUI() || objBallManager.IsShowingScores())
			return;
		
		Vector3 m = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Replaces the depth from ScreenToWorldPoint with zOffzet, which the constructor sets to
		// -5.
		m.z = (float)zOffzet;
		gameObject.transform.localPosition = m;
		
		if(Input.GetButtonDown("Fire1") && fingerTarget != null)
			fingerTarget.active = true;
		
		if(Input.GetButtonUp("Fire1") && fingerTarget != null)
			fingerTarget.active = false;
	}
}
