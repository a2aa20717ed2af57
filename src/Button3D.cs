using UnityEngine;

/// <summary>
/// Turns a "Fire1" press over this object's collider into OnStartClick, and the release over the same
/// collider into OnClick with its GUI sound and the messages of onClickMessage.
/// </summary>
[System.Serializable]
public class Button3D : MonoBehaviour {
	public tSoundGUI soundGUI = tSoundGUI.None;
	public ObjMessage[] onClickMessage = new ObjMessage[0];
	
	private bool pressed = false;
	
	public virtual void Update () {
		if(Input.GetButtonDown("Fire1") && IsMouseOver()) {
			pressed = true;
			SendMessage("OnStartClick", SendMessageOptions.DontRequireReceiver);
		} else if(Input.GetButtonUp("Fire1")) {
			// Only a release that ends a press begun on this button counts.
			if(pressed && IsMouseOver()) {
				SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				Globals.PlaySoundGUI(soundGUI);
				foreach(ObjMessage om in onClickMessage)
					if(om.target != null && om.message != null && om.message != string.Empty)
						om.target.SendMessage(om.message, SendMessageOptions.DontRequireReceiver);
			}
			pressed = false;
		}
	}
	
	public virtual bool IsMouseOver () {
		RaycastHit hit;
		Camera cam = Camera.main;
		return (cam != null && collider != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider == collider);
	}
}
