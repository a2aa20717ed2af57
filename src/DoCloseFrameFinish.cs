/*
 * On click, closes the assigned FrameFinish, which must be set or the click throws.
 */
using UnityEngine;

public class DoCloseFrameFinish : MonoBehaviour {
	public FrameFinish frameFinish;
	
	public void OnClick () {
		frameFinish.Close();
	}
}
