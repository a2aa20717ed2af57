/*
 * In the editor only, when a scene is played without an object named Globals that carries the
 * Globals component, loads scene 0 and sets timeScale to 0.
 */
using UnityEngine;

[System.Serializable]
public class CheckForStarterScene : MonoBehaviour {

  void Awake() {

    if (Application.isEditor)
    {
      // check if enabled or not 
      if (!enabled) return;

      GameObject go = GameObject.Find("Globals");
      if(go == null) {
        Application.LoadLevel(0);
        Time.timeScale = 0;
        new WaitForEndOfFrame();
      }
      else {
        Globals globalsObject = go.GetComponent(typeof(Globals)) as Globals;
        if(globalsObject == null) {
          Application.LoadLevel(0);
          Time.timeScale = 0;
          new WaitForEndOfFrame();
        }
      }
    }
  }
}
