/*
 * Displays one chapter tile in a level-select screen: its title, icon, board progress, and lock or
 * coming-soon state. SyncComponents rebuilds all of that from the fields, and every setter calls
 * it so the display never lags a change. With syncWithSelectedBoard set, Update follows the
 * zero-based level and board selected in Globals.
 */
using System;
using UnityEngine;

[Serializable]
public class FrameLevel : MonoBehaviour {
	private int levelNumber = 1;
	public int maxBoards = 1;
	public bool locked;
	public bool comingSoon;
	public bool syncWithSelectedBoard;
	private int currentBoard = 1;
	public Texture[] icon;
	
	public void Start () {
		SyncComponents();
	}
	
	public void Update () {
		// Globals indexes from zero and this tile from one, so selected level 0 and board 2 set
		// currentBoard to 3 on tile 1.
		if(levelNumber == Globals.GetSelectedLevel()+1 && currentBoard != Globals.GetSelectedBoard()+1 && syncWithSelectedBoard)
			SetCurrentBoard(Globals.GetSelectedBoard()+1);
		if(levelNumber != Globals.GetSelectedLevel()+1 && syncWithSelectedBoard)
			SetLevelNumber(Globals.GetSelectedLevel()+1);
	}
	
	public void SyncComponents () {
		TextMesh txt = null;
		Transform lockObj = null;
		Button3D button;

		txt = (TextMesh)transform.Find("txtLevel").GetComponent(typeof(TextMesh));
		// levelNumber - 1 indexes levelsInfo, so levelNumber must be at least 1 and within that
		// array.
		if(Globals.levelsInfo[levelNumber-1].bonusLevel)
			txt.text = "Bonus";
		else
			txt.text = "Chapter " + levelNumber;

		Transform iconFrame = transform.Find("BackIcon");
		// Out-of-range numbers leave the current texture in place.
		if(levelNumber >= 1 && levelNumber <= icon.Length)
			iconFrame.renderer.material.mainTexture = icon[levelNumber-1];
		
		// Coming soon takes precedence over locked: it shows "-/max", hides the lock and disables
		// the button whatever locked says.
		if(comingSoon) {
			txt = (TextMesh)transform.Find("txtBoard").GetComponent(typeof(TextMesh));
			txt.text = "-/" + maxBoards;
			if(transform.Find("cmdLock")) {
				lockObj = transform.Find("cmdLock");
				lockObj.gameObject.SetActiveRecursively(false);
			}
			button = (Button3D)this.gameObject.GetComponent("Button3D");
			if(button != null) button.enabled = false;
			
			if(transform.Find("ComingSoon")) {
				lockObj = transform.Find("ComingSoon");
				lockObj.gameObject.SetActiveRecursively(true);
			}
		} else {
			if(transform.Find("ComingSoon")) {
				lockObj = transform.Find("ComingSoon");
				lockObj.gameObject.SetActiveRecursively(false);
			}
			
			if(!locked) {
				txt = (TextMesh)transform.Find("txtBoard").GetComponent(typeof(TextMesh));
				// An unlocked tile shows progress such as "3/10"; a locked one shows "-/10".
				txt.text = String.Empty + currentBoard + "/" + maxBoards;
				if(transform.Find("cmdLock")) {
					lockObj = transform.Find("cmdLock");
					lockObj.gameObject.SetActiveRecursively(false);
				}
				button = (Button3D)GetComponent("Button3D");
				if(button != null) button.enabled = true;
			} else {
				txt = (TextMesh)transform.Find("txtBoard").GetComponent(typeof(TextMesh));
				txt.text = "-/" + maxBoards;
				if(transform.Find("cmdLock")) {
					lockObj = transform.Find("cmdLock");
					lockObj.gameObject.SetActiveRecursively(true);
				}
				button = (Button3D)GetComponent("Button3D");
				if(button != null) button.enabled = false;
			}
		}
	}
	
	public void SetCurrentBoard (int val) {
		currentBoard = val;
		SyncComponents();
	}
	
	public int GetCurrentBoard () {
		return currentBoard;
	}

	public void SetLevelNumber (int val) {
		levelNumber = val;
		SyncComponents();
	}
	
	public int GetLevelNumber () {
		return levelNumber;
	}
	
	public void SetLocked (bool val) {
		locked = val;
		SyncComponents();
	}
	
	public void SetComingSoon (bool val) {
		comingSoon = val;
		SyncComponents();
	}

	public void OnChangedSelectedBoard () {
		SyncComponents();
	}
}
