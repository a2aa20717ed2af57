/*
 * Spins its object by turnDegree about turnAxis every 0.02 s, and restarts the repeating call on
 * each enable.
 */
using UnityEngine;

[System.Serializable]
public class DoFlipCoin : MonoBehaviour {

  public Vector3 turnAxis = new Vector3(0,1,0);
  public float turnDegree = -5;

  void Start () {

  }

  void OnEnable () {
    CancelInvoke("CustomUpdate");
    InvokeRepeating("CustomUpdate", 0.0f, 0.02f);
  }

  void CustomUpdate() {
    transform.Rotate(turnAxis, turnDegree);
  }
}
