/*
 * Holds inspector-set assets, score tables and level data, and in Awake publishes them into the
 * static fields of Globals so any script can reach them. Globals.Start reads PlayerPrefs into
 * levelsInfo, and later code indexes the clip and material arrays, so this copy has to happen
 * before those run.
 */
using System;
using UnityEngine;

[Serializable]
public class GlobalsValues : MonoBehaviour
{
	public GUISkin	guiSkin;
	public GameObject	screenAbout;
	public GameObject	screenOptions;
	public GameObject	screenQuitToMainMenu;
	public GameObject	screenQuitToSystem;

	/// <summary>
	/// When true and cameraAd is set, CheckGamePiratao returns 0 without running the genuine check.
	/// </summary>
	public bool	isAdVersion = true;
	
	public Camera	cameraAd;
	public AudioClip[]	musicClips;
	public AudioClip[]	soundGUI;
	public Material[]	pinMat;
	public Material[]	pinMatHit;
	public PhysicMaterial[]	pinPhysMat;

	public int	scoreForEveryHit;
	public int[]	scoreValue;
	public int[]	scorePotMultiplier;
	public int	scoreRemainBall;
	
	public ClassLevelsInfo[]	levelsInfo;
	
	public virtual void Awake()
	{
		// Make the object persistent
		DontDestroyOnLoad(this.transform.gameObject);
		
		Application.runInBackground = false;	// Shutdown background operation
		
		Globals.guiSkin = this.guiSkin;
		Globals.screenAbout = this.screenAbout;
		Globals.screenOptions = this.screenOptions;
		Globals.screenQuitToMainMenu = this.screenQuitToMainMenu;
		Globals.screenQuitToSystem = this.screenQuitToSystem;
		
		Globals.isAdVersion = this.isAdVersion;

		Globals.cameraAd = this.cameraAd;
		// Array references are shared, not copied, so progress written through Globals lands in
		// these same arrays.
		Globals.musicClips = this.musicClips;
		Globals.soundGUI = this.soundGUI;
		Globals.pinMat = this.pinMat;
		Globals.pinMatHit = this.pinMatHit;
		Globals.pinPhysMat = this.pinPhysMat;
		Globals.scoreForEveryHit = this.scoreForEveryHit;
		Globals.scoreValue = this.scoreValue;
		Globals.scorePotMultiplier = this.scorePotMultiplier;
		Globals.scoreRemainBall = this.scoreRemainBall;
		Globals.levelsInfo = this.levelsInfo;
	}
}
