/*
 * On click, opens the OpenFeint dashboard through OpenFeintController.
 */
using UnityEngine;


public class DoFeintViewDashboard : MonoBehaviour {
	
	public void OnClick () {
		OpenFeintController.ViewDashboard();
	}
}
