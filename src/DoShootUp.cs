/*
 * Switches the cannon into shoot-up mode on the start click, hiding the shoot frame and power-up
 * buttons, and back out on click, restoring them.
 */
using UnityEngine;

[System.Serializable]
public class DoShootUp : MonoBehaviour
{
	public CannonScript objCannon = null;

	public virtual void OnStartClick()
	{
		if(objCannon!=null)
		{
			objCannon.SetShootUpActive(true);
			objCannon.ShowFrameShoot(false);
			objCannon.MoveFrameShootUp();
			objCannon.ShowPowerUpButtons(false);
		}
	}

	public virtual void OnClick()
	{
		if(objCannon!=null)
		{
			objCannon.SetShootUpActive(false);
			objCannon.ShowFrameShoot(true);
			objCannon.ShowFrameShootUp(true);
			objCannon.ShowPowerUpButtons(true);
		}
	}
}
