/*
 * Shows the current sound state on a toggle object's material and, on click, flips the global
 * sound setting, muting or restoring listener volume and music.
 */
using UnityEngine;

[System.Serializable]
public class DoSoundOnOff : MonoBehaviour
{
	public GameObject objToggleSound;
	public Material materialOn;
	public Material materialOff;
	
	public virtual void Start()
	{
		if(!Globals.IsSoundEnabled()) objToggleSound.renderer.material = materialOff;
		else objToggleSound.renderer.material = materialOn;
	}
	
	public virtual void OnClick()
	{
		if(Globals.IsSoundEnabled())
		{
			objToggleSound.renderer.material = materialOff;
			AudioListener.volume = 0f;
			Globals.SetSoundEnabled(false);
			Globals.StopMusic();
		}
		else
		{
			objToggleSound.renderer.material = materialOn;
			// Unmuting restores the stored volume rather than full volume.
			AudioListener.volume = Globals.GetSoundVolume();
			Globals.SetSoundEnabled(true);
			Globals.PlayCurrentMusic();
		}
	}
}
