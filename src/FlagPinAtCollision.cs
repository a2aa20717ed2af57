using UnityEngine;

[System.Serializable]
public class FlagPinAtCollision : MonoBehaviour {

  /// <summary>
  /// Emissive divisor and Globals lookup are not used in this class.
  /// </summary>
  float emissiveDiv = 4.0f;

  /// <summary>
  /// Frames a ball may rest against one hit pin before that pin turns ghost.
  /// </summary>
  int maxCollisionCount = 10;
  int collisionCount;

  GameObject lastCollider;
  /// <summary>
  /// Static, so it holds the last pin hit across all pins.
  /// </summary>
  static GameObject lastPin;

  BallManager objBallManager;
  ObjPin objPin;
  Globals myGlobals;

  void Start() {
    if (GameObject.Find("GameManager"))
      objBallManager = GameObject.Find("GameManager").GetComponent("BallManager") as BallManager;
    objPin = (ObjPin)transform.gameObject.GetComponent(typeof(ObjPin));

    if (GameObject.Find("Globals"))
      myGlobals = GameObject.Find("Globals").GetComponent("Globals") as Globals;

  }

  // Aumenta o multiplicador quando acertar os pinos rosa
  void OnCollisionEnter(Collision collision) {
    if (objBallManager == null)
      return;

    // Only the first ball contact scores the pin's type value; later contacts just send OnPinHit.
    if (collision.transform.CompareTag("Ball")) {
      int scoreValue = 0;
      bool firstHit = false;

      // Verifica se o triangulo é o pino vencedor
      if (objPin != null) {
        // Primeira vez que colide com a bola
        if (!objPin.getHit()) {
          firstHit = true;

          // Altera a tag do pino para 
          transform.gameObject.tag = "RemoveAtTheRoundEnd";

          // ColidedThisRound recebe true
          objPin.setHit(true);

          // Pots pay out only after a pin has been hit.
          objBallManager.ActivatePoolPoints(true);

          if (objPin.pinType == tPinType.Common) {
            // Hit counters are indexed by the numeric pin type, matching how FlagNewPins stores
            // the maxima.
            Globals.selectedBoardHittedPins[(int)tPinType.Common]++;
            scoreValue += Globals.scoreValue[(int)tPinType.Common];
          }
          // Acertou pino alvo
          else if (objPin.pinType == tPinType.Target) {
            Globals.selectedBoardHittedPins[(int)tPinType.Target]++;
            scoreValue += Globals.scoreValue[(int)tPinType.Target];
            // Se pinosAcertados for igual ao maximo de pinos alvo
            if (Globals.selectedBoardHittedPins[(int)tPinType.Target] == Globals.selectedBoardMaxPins[(int)tPinType.Target]) {
              // Adiciona o score total da rodada ao score total da vigem
              objBallManager.AddToPot(scoreValue);
              // finaliza o nivel
              objBallManager.LevelDone();
              // Envia mensagem para buscar no objBallManager
              SendMessage("OnPinWinnerHit", new UnityScript.Lang.Array(new object[]{ gameObject, collision.gameObject}), SendMessageOptions.DontRequireReceiver);
              return;
            }
          }
          // Passou no multiplicador
          else if (objPin.pinType == tPinType.Multiplier) {
            Globals.selectedBoardHittedPins[(int)tPinType.Multiplier]++;
            scoreValue += Globals.scoreValue[(int)tPinType.Multiplier];
            // Each multiplier pin doubles the round multiplier.
            objBallManager.AddToRoundMultiplierMult(2);
          }
          else if (objPin.pinType == tPinType.Special) {
            Globals.selectedBoardHittedPins[(int)tPinType.Special]++;
            scoreValue += Globals.scoreValue[(int)tPinType.Special];
            objBallManager.CollectPowerUp();
          }
          else if (objPin.pinType == tPinType.Bonus) {
            Globals.selectedBoardHittedPins[(int)tPinType.Bonus]++;
            scoreValue += Globals.scoreValue[(int)tPinType.Bonus];
          }

          // Adiciona o valor do pino acertado ao pote
          if (scoreValue != 0)
            objBallManager.AddToPot(scoreValue);

          // Envia mensagem para buscar no objBallManager
          SendMessage("OnPinFirstHit", collision, SendMessageOptions.DontRequireReceiver);
        }
        // Envia mensagem para colocar a animação do afundar acima da cor do material dos triangulos
        else {
          SendMessage("OnPinHit", collision, SendMessageOptions.DontRequireReceiver);
        }
        // somando bonus
        if (Globals.scoreForEveryHit != 0)
          objBallManager.AddToPot(Globals.scoreForEveryHit);

        lastPin = objPin.gameObject;
      }
    }
  }

  // teste para resolver o problema da bola parada no triangulo que nao sumia no proximo round
  void OnCollisionStay(Collision collision) {
    if (objBallManager == null)
      return;

    // Counts consecutive stay frames against the same ball; the count resets when a different ball
    // touches or the pin has not been hit.
    if (collision.transform.CompareTag("Ball")) {
      if (transform.CompareTag("RemoveAtTheRoundEnd")) {
        if (lastCollider == collision.gameObject)
          collisionCount++;
        else {
          lastCollider = collision.gameObject;
          collisionCount = 0;
        }
      }
      else {
        collisionCount = 0;
        lastCollider = null;
      }

      // A ball resting too long makes the hit pin a ghost so it stops holding the ball; the check
      // on the trigger keeps it from repeating.
      if (collisionCount >= maxCollisionCount) {
        if (lastCollider != null && objPin != null) {
          if (!objPin.gameObject.GetComponent<Collider>().isTrigger) {
            objPin.setGhost();
            // Envia mensagem para colocar a animação do afundar acima da cor do material dos triangulos
            SendMessage("OnPinGhost", SendMessageOptions.DontRequireReceiver);
          }
        }
        collisionCount = 0;
        lastCollider = null;
      }

      // teste para resolver o problema da bola parada no triangulo que nao sumia no proximo round
      if (transform.CompareTag("RemoveAtTheRoundEnd")) {
        // A ball almost at rest on a hit pin also turns it into a ghost at once, without waiting
        // for the frame count.
        if (collision.relativeVelocity.sqrMagnitude < 0.01f) {
          if (!gameObject.GetComponent<Collider>().isTrigger && objPin != null) {
            if (!objPin.gameObject.GetComponent<Collider>().isTrigger) {
              objPin.setGhost();
              // Envia mensagem para colocar a animação do afundar acima da cor do material dos triangulos
              SendMessage("OnPinGhost", SendMessageOptions.DontRequireReceiver);
            }
          }
        }
      }
    }
  }
}
