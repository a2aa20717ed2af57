/*
 * Assigns types to pins that start tagged PinUndefined. Once no level is loading, it gives up to
 * maxTarget, maxMultiplier, maxSpecial and maxBonus pins those types and every remaining pin
 * Common, then marks the board as flagged in Globals. For each type, FlagPins also stores the pin
 * total and resets the hit count.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlagNewPins : MonoBehaviour {

  bool firstRun = true;

  void Awake () {
    // Cleared in Awake, so the board reads as unassigned until CustomUpdate finishes.
    Globals.SetSelectedBoardAllPinsFlagged(false);
  }

  void Start () {
    StartCoroutine("CustomUpdate");
  }

  public int maxTarget = 1;
  public int maxMultiplier = 0;
  public int maxSpecial = 0;
  public int maxBonus = 0;

  // Ativa o pino de acordo com a dificuldade após o objeto 
  IEnumerator CustomUpdate() {

    while (firstRun) {

      if (firstRun && !Application.isLoadingLevel) {
        firstRun = false;
        FlagPins(maxTarget, tPinType.Target);
        FlagPins(maxMultiplier, tPinType.Multiplier);
        FlagPins(maxSpecial, tPinType.Special);
        FlagPins(maxBonus, tPinType.Bonus);
        // A very large count makes Common take every pin that is still undefined.
        FlagPins(100000, tPinType.Common);
      }

      yield return null;
    }
    Globals.SetSelectedBoardAllPinsFlagged(true);
  }


  // Habilita o pino de acordo com o parametro da função
  public void FlagPins(int maxPins, tPinType pinType) {
    GameObject[] pinArray = GameObject.FindGameObjectsWithTag("PinUndefined");

    int i = 0;
    GameObject pin = null;
    ObjPin objTemp = null;

    // Pins already tagged Pin with this type count toward the requested total.
    int existentPinOfType = 0;

    GameObject[] pinArrayOld = GameObject.FindGameObjectsWithTag("Pin");

    foreach (GameObject pinTemp in pinArrayOld) {
      pin = pinTemp;
      objTemp = pin.GetComponent(typeof(ObjPin)) as ObjPin;
      if (objTemp != null && objTemp.pinType == pinType)
        existentPinOfType++;
    }

    //Existem mais pinos do tipo especificado no tabuleiro do que o solicitado
    if (existentPinOfType > maxPins) {
      Globals.selectedBoardMaxPins[(int) pinType] = existentPinOfType;
      Globals.selectedBoardHittedPins[(int) pinType] = 0;
      Debug.LogWarning("Existem mais pinos do tipo '" + pinType + "' no tabuleiro, que o estipulado em FlagNewPins!!");
    }
    //Pinos selecionados do tipo são mais que todos os ? pinos do tabuleiro
    else if (maxPins - existentPinOfType >= pinArray.Length) {
      // There are too few undefined pins, so all of them take this type and the stored total adds
      // the existing ones.
      maxPins = pinArray.Length;
      foreach (GameObject pinTemp in pinArray) {
        pin = pinTemp; 
        objTemp = pin.GetComponent(typeof(ObjPin)) as ObjPin;
        objTemp.pinType = pinType;
        pin.tag = "Pin";
      }

      Globals.selectedBoardMaxPins[(int) pinType] = maxPins + existentPinOfType;
      Globals.selectedBoardHittedPins[(int) pinType] = 0;
    }
    else {
      Globals.selectedBoardMaxPins[(int) pinType] = maxPins;
      Globals.selectedBoardHittedPins[(int) pinType] = 0;

      // Picks random pins and retries any that already have a type, until the shortfall is filled;
      // for example, maxPins 3 with 1 existing pin converts 2.
      while (i < maxPins - existentPinOfType) {
        int selectedPin = Random.Range(0, pinArray.Length);
        pin = pinArray[selectedPin];
        objTemp = pin.GetComponent(typeof(ObjPin)) as ObjPin;

        if (objTemp.pinType == tPinType.Undefined) {
          objTemp.pinType = pinType;
          pin.tag = "Pin";
          i++;
        }
      }
    }
  }
}
