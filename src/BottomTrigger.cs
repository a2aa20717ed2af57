/*
 * Scores a ball that drops into a bottom pot. While pool points are active, the pot type's
 * multiplier times the current pot is banked and reported to messageReceiver. An extra-ball pot
 * before level end releases an extra ball instead, and that ball is put to sleep. Any other ball
 * is killed, scored or not.
 */
using UnityEngine;

[System.Serializable]
public class BottomTrigger : MonoBehaviour {

  public GameObject messageReceiver;
  public tPotType type;

  void OnTriggerEnter(Collider other) {
    BallManager BallScript = GameObject.Find("GameManager").GetComponent("BallManager") as BallManager;
    if (other.CompareTag("Ball")) {
      int PotValue = Globals.GetPotMultiplier(type);
      bool isExtraBallPot = (type == tPotType.ExtraBallPot);
      // For example, a multiplier of 3 and a current pot of 40 give 120.
      int newPotValue = PotValue * BallScript.GetCurrentPot();
      bool extraBallReleased = false;
      if (BallScript.IsActivatedPoolPoints()) {
        if ( !isExtraBallPot || 
             (isExtraBallPot && BallScript.IsLevelFinished())) {
          BallScript.AddEndPot(newPotValue);
          BallScript.AddToScore(newPotValue);
          messageReceiver.SendMessage("OnPotHit", new UnityScript.Lang.Array(new object[]{type, gameObject}), SendMessageOptions.DontRequireReceiver);
        } else {
          BallScript.ExtraBall(other.gameObject);
          extraBallReleased = true;
        }
      }
      if (extraBallReleased)
        other.gameObject.GetComponent<Rigidbody>().Sleep();
      else
        BallScript.KillBall(other.gameObject);
    }
  }
}
