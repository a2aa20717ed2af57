/*
 * Hides the cannon's shoot frames and power-up buttons while the player presses on this object,
 * and shows them on release, only while the ball manager allows a new throw.
 */
using UnityEngine;

[System.Serializable]
public class DoShowHideShoot : MonoBehaviour
{
	public BallManager objBallManager = null;
	public CannonScript objCannon = null;
	public Camera objCamera = null;
	
	private Camera cam;
	private Ray ray;
	private RaycastHit hit;
	
	// Use this for initialization
	public virtual void  Start (){
		// Falls back to the main camera when no camera is assigned.
		cam = (objCamera!=null)? objCamera : Camera.main;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if(Input.GetButtonDown("Fire1") || Input.GetButtonUp("Fire1"))
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);
				
			if (Physics.Raycast (ray, out hit)) 
			{
				// Only a ray whose first hit is this object's collider counts.
				if(hit.collider==this.collider)
				{
					if(Input.GetButtonDown("Fire1") && objBallManager.CanThrowNewBall())
					{
						objCannon.ShowFrameShoot(false);
						objCannon.ShowFrameShootUp(false);
						objCannon.ShowPowerUpButtons(false);
					}
					
					if(Input.GetButtonUp("Fire1") && objBallManager.CanThrowNewBall())
					{
						objCannon.ShowFrameShoot(true);
						objCannon.ShowFrameShootUp(true);
						objCannon.ShowPowerUpButtons(true);
					}
				}
			}
		}
	}
}
