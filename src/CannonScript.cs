/*
 * Drives the ball launcher in LateUpdate, once Globals is ready, no GUI screen or score display is
 * open and the camera is at its play zoom. cannonType picks rotating aim (LookTo) or sliding along
 * x (the top-slide modes). In LookTo mode it keeps the shoot frames and power-up buttons in step
 * with whether BallManager allows a throw, and refreshes the aim preview. It rotates toward the
 * pointer while Fire1 is held over colliderArea and fires on release once SetShootUpActive has
 * armed it. Shoot spawns the ball, clears previews, hides the controls and ends both power-ups.
 */
using UnityEngine;

[System.Serializable]
public class CannonScript : MonoBehaviour {

  private Vector3 lookAt;
  private double forceThrow;
  private SpringJoint joint;
  private BallManager objBallManager;
  private GameObject objBall;
  /// <summary>
  /// True while the current throw is still available. It is set by the LookTo refresh or a Fire1
  /// press in the slide modes, and cleared when a ball is fired.
  /// </summary>
  private bool canThrow;
  public Camera mainCamera;
  public Camera cameraInterface;
  public Collider colliderArea;
  public tCannonType cannonType;
  public bool extendedPreview;
  public bool kineticBall;

  private Vector3 prevMousePosition;
  /// <summary>
  /// Accumulated aim angle in degrees; rotations are applied as the difference from it, so it must
  /// match the launcher's real rotation.
  /// </summary>
  private float prevAngle;
  /// <summary>
  /// Edge flag so the per-throw control setup runs once per throw; Shoot clears it.
  /// </summary>
  private bool prevCanThrowNewBall;

  private bool isPowerUpShow;

  #region frame for controls variables

  public Transform frameShoot;
  public Transform frameShootUp;
  public Transform framePowerUps;
  
  

  /// <summary>
  /// Last requested visibility of each control; the Show methods return early when it is unchanged,
  /// so calling them every frame does not restart tweens.
  /// </summary>
  private bool lastShowFrameShoot;
  private bool lastShowFrameShootUp;
  private bool lastShowPowerUpButtons;

  /// <summary>
  /// Armed from outside through SetShootUpActive; a Fire1 release fires only while it is set, and
  /// firing clears it.
  /// </summary>
  private bool isShootUpActive;
  
  #endregion

  #region variable to protect the processing after the game ends

  /// <summary>
  /// Set when the level ends, so the hide calls run only on the first frame after finishing.
  /// </summary>
  bool flagDisabledWhenFinished;
  #endregion variable to protect the processing after the game ends

  void Start() {
    if (GameObject.Find("GameManager"))
      objBallManager = GameObject.Find("GameManager").GetComponent(typeof(BallManager)) as BallManager;

    // Everything starts as hidden, so the first Show(true) call runs its tween.
    lastShowFrameShoot = false;
    lastShowFrameShootUp = false;
    lastShowPowerUpButtons = false;
    isShootUpActive = false;
  }

  void LateUpdate() {
    if (Application.isLoadingLevel)
      return;

    if (!Globals.IsReadyToPlay() || Globals.IsActiveScreenGUI() || objBallManager.IsShowingScores())
      return;

    // Input is processed only at the exact orthographic size 17.8.
    if (mainCamera.orthographicSize != 17.8f)
      return;
    
    switch(cannonType) {
    case tCannonType.LookTo:
      ProcessCameraLookTo();
      break;
    case tCannonType.TopSlideHard:
      StartCoroutine("ProcessCameraTopSlideHard");
      break;
    case tCannonType.TopSlideMagnetic:
      StartCoroutine("ProcessCameraTopSlideMacnetic");
      break;
    }
  }

  /// <summary>
  /// A raycast returns the nearest hit, so another collider in front of colliderArea makes this
  /// false.
  /// </summary>
  public bool HasHitCannonArea() {
    Ray ray = cameraInterface.ScreenPointToRay(Input.mousePosition);
    RaycastHit hit;
    return (Physics.Raycast(ray, out hit) && hit.collider == colliderArea);
  }

  // Pega o frame de atirar para o display
  public void ShowFrameShoot(bool show) {
    if (show == lastShowFrameShoot)
      return;
    lastShowFrameShoot = show;

    float time = 0.3f;
    
    // When shown, the frame slides to y -2 over 0.3 s. When hidden, or shown after the level
    // finished, it slides to y -9, and the cached flag still records true in that last case.
    if (show && !objBallManager.IsLevelFinished()) iTween.MoveTo ( frameShoot.gameObject, iTween.Hash (
                                                                    "time", time,
                                                                    "y", -2,
                                                                    "easeType", "easeOutExpo",
                                                                    "loopType", "none",
                                                                    "delay", 0.0f
                                                                  ));
    else iTween.MoveTo ( frameShoot.gameObject, iTween.Hash (
                          "time", time,
                          "y", -9,
                          "easeType", "easeOutExpo",
                          "loopType", "none",
                          "delay", 0.0f
                        ));
  }

  // Taca o frame de atirar para cima
  public void MoveFrameShootUp() {  
    // Resets the cached state so a later ShowFrameShootUp(true) brings the frame back down.
    lastShowFrameShootUp = false;

    float time = 0.3f;

    iTween.MoveTo ( frameShootUp.gameObject, iTween.Hash (
                      "time", time,
                      "y", 2f,
                      "easeType", "easeOutExpo",
                      "loopType", "none",
                      "delay", 0.0f
    ));
  }

  // Pega o frame de atirar para cima para o display
  public void ShowFrameShootUp(bool show) {  
    if (show == lastShowFrameShootUp)
      return;
    lastShowFrameShootUp = show;

    float time = 0.3f;

    if (show) {
      iTween.MoveTo ( frameShootUp.gameObject, iTween.Hash (
                        "time", time,
                        "y", 0,
                        "easeType", "easeOutExpo",
                        "loopType", "none",
                        "delay", 0.0f
        ));
    }
    else {
      iTween.MoveTo ( frameShootUp.gameObject, iTween.Hash (
                        "time", time,
                        "y", 9,
                        "easeType", "easeOutExpo",
                        "loopType", "none",
                        "delay", 0.0f
        ));
    }
  }

  // Pega as animações dos botões de powerups para o display
  public void ShowPowerUpButtons(bool show) {  
    if (show == lastShowPowerUpButtons)
      return;
    lastShowPowerUpButtons = show;

    float time = 0.3f;
    float timeHide = 0.8f;

    GameObject perfectPreviewButton = framePowerUps.Find("cmdPwrUp01").gameObject;
    GameObject kineticBallButton = framePowerUps.Find("cmdPwrUp02").gameObject;

    float parentX = framePowerUps.parent.position.x;

    // Showing needs an available power-up, and a button whose power-up is already active stays
    // where it is. Every other call hides both buttons over 0.8 s to 20 units either side of the
    // parent.
    if (show && objBallManager.HasPowerUp()) {
      isPowerUpShow = true;
      if(!extendedPreview) iTween.MoveTo ( perfectPreviewButton, iTween.Hash (
                            "time", time,
                            "x", -7.2f + parentX,
                            "easeType", "easeOutExpo",
                            "loopType", "none",
                            "delay", 0.0f
                          ));
      if(!kineticBall) iTween.MoveTo ( kineticBallButton, iTween.Hash (
                         "time", time,
                         "x", 7.7f + parentX,
                         "easeType", "easeOutExpo",
                         "loopType", "none",
                         "delay", 0.0f
                       ));
    }
    else {
      isPowerUpShow = false;
      
      iTween.MoveTo ( perfectPreviewButton, iTween.Hash (
                        "time", timeHide,
                        "x", -20 + parentX,
                        "easeType", "easeOutExpo",
                        "loopType", "none",
                        "delay", 0.0f
                      ));
      iTween.MoveTo ( kineticBallButton, iTween.Hash (
                        "time", timeHide,
                        "x", 20 + parentX,
                        "easeType", "easeOutExpo",
                        "loopType", "none",
                        "delay", 0.0f
                      ));
    }
  }

  public void ProcessCameraLookTo() {
    //Processa o botão esquerdo do mouse

    bool originalCanThrow = true;

    // While a throw is allowed, the preview is rebuilt each frame. When it is not allowed and the
    // level is finished, the controls are hidden once.
    if(objBallManager.CanThrowNewBall()){
      //Garante que a função é chamada apenas uma vez
      if(!prevCanThrowNewBall && !objBallManager.IsLevelFinished()) {
        prevCanThrowNewBall = true;
        canThrow = true;  //Ativa a possibilidade de tank jogar novamente
        ShowFrameShoot(true);
        ShowFrameShootUp(true);
        ShowPowerUpButtons(true);
      }

      if (isPowerUpShow && !objBallManager.HasPowerUp())
        ShowPowerUpButtons(false);

      // originalCanThrow is always true, so this runs only while a throw is pending. With
      // extendedPreview, the ball manager's own preview is turned off and NewPreviewBall receives
      // the extended flag instead.
      if(originalCanThrow == canThrow) {
        if(extendedPreview) objBallManager.ShowPreview(false);
        else objBallManager.ShowPreview(true);
        objBallManager.StartCoroutine_Auto(objBallManager.NewPreviewBall(gameObject, 2, extendedPreview));
      }
    } else if (objBallManager.IsLevelFinished() && !flagDisabledWhenFinished) {
      flagDisabledWhenFinished = true;
      ShowFrameShoot(false);
      ShowFrameShootUp(false);
      ShowPowerUpButtons(false);
    }

    if(!HasHitCannonArea()) {
      return;
    }

    if( Input.GetButton("Fire1") && canThrow && prevMousePosition != Input.mousePosition ) {
      Vector3 center = new Vector3(Screen.width / 2, Screen.height, 0);
      Vector3 mouseCentered = (Input.mousePosition - center);
      Vector3 transCentered = (mainCamera.WorldToScreenPoint(transform.position) - center);

      //Limita o shootdown
      if(transCentered.y > 0) transCentered.y = -transCentered.y;

      transCentered.z = 0;

      // The angle is the pointer's direction minus the launcher's direction, both measured from
      // the top centre of the screen, in degrees. Atan only covers -90 to 90, so a pointer left of
      // centre adds 180. For example, a pointer at 30° and a launcher at -45° give 75°.
      float angle = (Mathf.Atan(mouseCentered.y / mouseCentered.x) - Mathf.Atan(transCentered.y / transCentered.x)) * Mathf.Rad2Deg;

      if(mouseCentered.x < 0) angle += 180;

      // Only the change since the last frame is applied, about the launcher's up axis in world
      // space.
      transform.Rotate(transform.up, angle - prevAngle, Space.World);

      prevAngle = angle;
      prevMousePosition = Input.mousePosition;
    }

    // Firing happens on Fire1 release, and only while shoot-up is armed; a release away from
    // colliderArea is never seen because of the early return above.
    if (isShootUpActive && Input.GetButtonUp("Fire1") && canThrow) {
      isShootUpActive = false;
      Shoot();
      Globals.PlaySoundGUI(tSoundGUI.ButtonShoot);
    }
  }

  public bool IsShootUpActive() {
    return isShootUpActive;
  }

  public void SetShootUpActive(bool val) {
    isShootUpActive = val;
  }

  public void Shoot() {
    if(canThrow) {
      // Clearing this lets ProcessCameraLookTo redo the control setup when the next throw becomes
      // available.
      prevCanThrowNewBall = false;
      canThrow = false;
      objBallManager.ShowPreview(false);
      if(kineticBall) objBall = objBallManager.NewBall(gameObject, 2);
      else objBall = objBallManager.NewBall(gameObject, 2);

      GameObject[] objPreviewBalls = GameObject.FindGameObjectsWithTag("BallPreview");

      foreach(GameObject objPreviewBall in objPreviewBalls)
        Destroy(objPreviewBall);

      ShowFrameShoot(false);
      ShowFrameShootUp(false);
      ShowPowerUpButtons(false);
      ActivatePerfectPreview(false);
      ActivateKineticBall(false);
    }
  }

  public void ActivatePerfectPreview(bool activate) {
    // Turning it on spends a power-up only when it is not already on and ConsumePowerUp succeeds;
    // turning it off is free and always applies.
    if (activate == true && extendedPreview != activate && objBallManager.ConsumePowerUp()) extendedPreview = activate;
    else if (activate == false) extendedPreview = activate;
  }

  public void ActivateKineticBall(bool activate) {
    if(activate == true && kineticBall != activate && objBallManager.ConsumePowerUp()) {
      kineticBall = activate;
      for (int i = 0; i < 1; i++) {
        objBallManager.StartCoroutine(objBallManager.PosExtraBall(null));
        objBallManager.ReleasePosExtraBall();
      }
    }
    else if (activate == false) kineticBall = activate;
  }

  /// <summary>
  /// A press resets the launcher to 90° about world x and arms the throw. While held, the launcher
  /// follows the pointer's world x in its local position. On release, a ball is spawned.
  /// </summary>
  public void ProcessCameraTopSlideHard() {

    if (Input.GetButtonDown("Fire1")) {
      canThrow = true;
      gameObject.transform.rotation = Quaternion.AngleAxis(90.0f, Vector3.right);
    }

    if (Input.GetButton("Fire1") && canThrow) {
      lookAt = mainCamera.ScreenToWorldPoint(Input.mousePosition);
      lookAt.z = 0;
      Vector3 position = gameObject.transform.localPosition;
      position.x = lookAt.x;
      gameObject.transform.localPosition = position;

    }


    if (Input.GetButtonUp("Fire1") && canThrow) {
      canThrow = false;
      objBall = objBallManager.NewBall(gameObject, 2);
    }

  }

  /// <summary>
  /// Like the hard slide, except the ball is spawned on press and tied to the Magnet object by a
  /// spring joint. The existing joint is reused, or a new one is added, and its break force is set
  /// to infinity so the ball is dragged along.
  /// </summary>
  public void ProcessCameraTopSlideMacnetic() {

    if (Input.GetButtonDown("Fire1")) {
      canThrow = true;
      gameObject.transform.rotation = Quaternion.AngleAxis(90.0f, Vector3.right);
      objBall = objBallManager.NewBall(gameObject, 0);
      if (objBall != null) {
        joint = GameObject.Find("Magnet").GetComponent("SpringJoint") as SpringJoint;
        if (joint == null)
          joint = GameObject.Find("Magnet").AddComponent(typeof(SpringJoint)) as SpringJoint;
        joint.anchor = new Vector3(0, 0, 1);
        joint.breakForce = Mathf.Infinity;
        joint.connectedBody = objBall.GetComponent<Rigidbody>();

      }
    }

    if (Input.GetButton("Fire1") && canThrow) {
      lookAt = mainCamera.ScreenToWorldPoint(Input.mousePosition);
      lookAt.z = 0;
      Vector3 position = gameObject.transform.localPosition;
      position.x = lookAt.x;
      gameObject.transform.localPosition = position;

    }


    // A break force of zero lets physics break the joint, so the ball falls free.
    if (Input.GetButtonUp("Fire1") && canThrow) {
      canThrow = false;
      joint = GameObject.Find("Magnet").GetComponent("SpringJoint") as SpringJoint;
      if (joint != null)
        joint.breakForce = 0;
    }

  }

  public void RotateBy(float angle) {

    //Corrige valores negativos
    if(prevAngle + angle < 0) prevAngle += 360;
    if(prevAngle + angle >= 360) prevAngle -= 360;

    // A positive step passes while the total stays at or below 80, or the total minus 360 is at
    // least -180. A negative step passes while the total minus 360 is at least -80, or the total
    // is at most 180. For example, prevAngle 70 plus 15 gives 85, which fails both positive tests,
    // so the step is ignored.
    if(prevAngle + angle <= 80.0f && angle > 0 || (prevAngle + angle - 360 >= -180 && angle > 0) ||
       prevAngle + angle - 360 >= -80.0f && angle < 0 || (prevAngle + angle <= 180 && angle < 0)) {
      prevAngle += angle;
      transform.Rotate(transform.up, angle, Space.World);
    }

  }
  
  public float GetAngle() {
    return prevAngle;
  }
}
