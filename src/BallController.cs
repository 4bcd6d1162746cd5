/*
 * Drives the ball the player holds, exposed as a singleton set in Awake. While the mouse is held,
 * dragging slides the ball sideways within x -3..3 and rolls it. Once the cursor rises 50 px above
 * the press point, the throw starts. On release, the swipe's world-space length pushes the current
 * player rigidbody. In the ball-based scene the throw also uses up a ball, updates the board and
 * may trigger slow motion. The next ball is then spawned, unless none remain. A hit on a blast
 * barrel scores a point and removes the barrel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class BallController : MonoBehaviour {
  #region Singleton instance

  /// <summary>
  /// Set in Awake, so the last instance to wake is the one every caller reaches.
  /// </summary>
  public static BallController instance;
  #endregion Singleton instance


  [Header("Ball Transform Reference")]
  [SerializeField]
  GameObject Player;

  /// <summary>
  /// Screen-pixel positions: the start is taken when the drag crosses the threshold, the end on
  /// mouse up.
  /// </summary>
  Vector3 touchStart;
  Vector3 touchEnd;
  public float StartTime;
  public float DragTimeDiff;
  public float TempMousePosY;
  public float InitialMousePosY;
  [SerializeField]
  AnimationClip ballAnimationClip;

  [SerializeField]
  Transform TargetPoint;

  private Vector3 screenPoint;
  private Vector3 offset;
  private float TempX;
  private float BallInitY;

  [Header("Bools")]
  public bool isTimeSet;
  public bool ThrowStarted;





  #region UnityMethods
  void Awake () {
    instance = this;

  }



  void Start () {

    BallInitY = transform.position.y;
    StartCoroutine (WaitForStopBallStartAnimation ());

  }

  void OnMouseUp () {
    if (ThrowStarted == true) {
      touchEnd = Input.mousePosition;
      ThrowBall ();
    }
  }

  void OnMouseDown () {
    // The start animation would otherwise keep overriding the position the drag sets.
    transform.GetComponent <Animator>().enabled = false;
    screenPoint = Camera.main.WorldToScreenPoint(transform.position);
    offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
    VariableManager.instance.touched = true;
  // Threshold for starting a throw: a press at y=200 starts it once the cursor passes y=250.
  InitialMousePosY = Input.mousePosition.y + 50f;
  }


  void OnMouseDrag () {
    if (ThrowStarted == false) {
      Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, transform.position.y, screenPoint.z);
      Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint);

      // Only x of the converted point is kept; height stays fixed during the sideways drag.
      curPosition.y = transform.position.y;

      transform.position = curPosition;


      if (transform.position.x < -3.0f) {
        transform.position = new Vector3 (-3.0f, transform.position.y, transform.position.z);
      }
      if (transform.position.x > 3.0f) {
        transform.position = new Vector3 (3.0f, transform.position.y, transform.position.z);
      }
      // Rolls 4 degrees per drag frame against the direction of motion, compared with the x from
      // the previous frame.
      if (transform.position.x < TempX) {

        transform.Rotate (0f, 0f, 4.0f);

      }
      else if (transform.position.x > TempX) {

        transform.Rotate (0f, 0f, -4.0f);

      }

      TempX = transform.position.x;


      // Once ThrowStarted is set, this block stops moving the ball and OnMouseUp performs the
      // throw.
      if (Input.mousePosition.y > InitialMousePosY) {
        VariableManager.instance.FirstBallThrown = true;
       
        VariableManager.instance.Hand_Obj.SetActive(false);
        ThrowStarted = true;
        VariableManager.instance.touched = true;
        touchStart = Input.mousePosition;
      }

    }
  }

  #endregion UnityMethods
  #region PublicMethods
  public void ThrowBall () {

    if (VariableManager.instance.touched) {
      SoundManager.instance.Sounds [10].PlayOneShot(SoundManager.instance.BallThrowClip[Random.Range(0,SoundManager.instance.BallThrowClip.Length)]);

      VariableManager.instance.touched = true;
      Vector3 to = new Vector3 ();
      Vector3 from = new Vector3 ();

      // Both points are unprojected at depths just before the near plane, so dir grows with the
      // swipe's length on screen.
      touchStart.z = Camera.main.nearClipPlane - 0.2f;
      touchEnd.z = Camera.main.nearClipPlane - 0.08f;

      from = Camera.main.ScreenToWorldPoint (touchStart);
      to = Camera.main.ScreenToWorldPoint (touchEnd);


      Vector3 dir = (to - from);


      // The force goes to VariableManager's current player, and the time-based scene uses half the
      // multiplier. For example, dir (0, 0.1, 0.05) gives (0, 50, 25) there and (0, 100, 50)
      // elsewhere.
      if (SceneManager.GetActiveScene ().name.Equals ("GamePlay_TimeBased")) {
        VariableManager.instance.CurrentPlayer.GetComponent<Rigidbody>()
          .AddForce(dir * 500.0f, ForceMode.Acceleration);
      }
      else
        VariableManager.instance.CurrentPlayer.GetComponent<Rigidbody>()
          .AddForce(dir * 1000.0f, ForceMode.Acceleration);


      if (SceneManager.GetActiveScene ().name.Equals ("GamePlay_BallBased"))
      {

        // The slowdown starts 0.6 s after the throw. It lasts 0.5 scaled seconds at half speed,
        // which is about one real second.
        if(VariableManager.instance.CurrentPlayer.tag.Equals("FinalPlayer") && !VariableManager.instance.usingExtraBall)
        StartCoroutine(WaitForSlowMotion());

        TheGameController.instance.NumberOfBalls--;
       

        // The material index is the remaining count 0..5, so LeftBallMaterial needs at least six
        // entries.
        if (TheGameController.instance.NumberOfBalls <= 5) {
          VariableManager.instance.LeftBalls.GetComponent <Renderer>().sharedMaterial = VariableManager.instance.LeftBallMaterial [TheGameController.instance.NumberOfBalls];
        }
        if(TheGameController.instance.NumberOfBalls > 5)
        {
          // Above five balls, the board shows the extra count, for example 8 balls shows "3".
          VariableManager.instance.ExtraBallInBoardText.GetComponent<TextMesh>().text = "" +(TheGameController.instance.NumberOfBalls-5);
        }
        else
          VariableManager.instance.ExtraBallObject.SetActive(false);

        // With no balls left, no new ball is spawned.
        if (TheGameController.instance.NumberOfBalls < 1) {
          return;
        }
      }

      SpawnController.instance.CreateBall ();
    }

  } 

  void OnCollisionEnter (Collision target) {
    if (target.gameObject.CompareTag ("BlastBarrel")) {
      SoundManager.instance.Sounds [4].Play ();
      GameObject blastClone = Instantiate (VariableManager.instance.BlastObject, target.transform.position, Quaternion.identity);
      GameObject blastTriggerClone = Instantiate (VariableManager.instance.BlastBarrelParticle, this.transform.position, Quaternion.identity);
      // The collider is enlarged to a random radius from 0.9 to 2.0 after a blast.
      this.transform.gameObject.GetComponent <SphereCollider>().radius = Random.Range (0.9f, 2.0f);

      target.transform.parent = null;
      Destroy (target.gameObject);
      TheGameController.instance.NumberOfBarrels--;


      //Reset Rb
      SpawnController.instance.ResetRBArray ();


      VariableManager.instance.GameplayScore++;
      VariableManager.instance.ScoreText.GetComponent <TextMesh>().text =""+ VariableManager.instance.GameplayScore;

      // The stored high score follows every new best, but the banner and sound fire only the first
      // time, guarded by HighScoredOnce.
      if (VariableManager.instance.GameplayScore > TheGameController.instance.GetHighScoreBallBased ()) {

        if (!VariableManager.instance.HighScoredOnce) {
          VariableManager.instance.HighScoredOnce = true;
          VariableManager.instance.NewRecord.SetActive (true);
          SoundManager.instance.Sounds [9].Play ();
        }
        TheGameController.instance.SetHighScoreBallBased (VariableManager.instance.GameplayScore);
      }




      Destroy (blastClone, 1.5f);
      Destroy (blastTriggerClone, 3.0f);
    
    }
    else if (target.gameObject.CompareTag ("Wall"))
    {
      SoundManager.instance.Sounds [3].PlayOneShot( SoundManager.instance.WoodHitClip[Random.Range(0,SoundManager.instance.WoodHitClip.Length)]);
    }
  }

  #endregion PublicMethods
  #region Coroutines
  IEnumerator WaitForStopBallStartAnimation () {
    // Turns off the start animation once its clip has played, unless a mouse press already
    // disabled it.
    yield return new WaitForSeconds (ballAnimationClip.length);
    gameObject.GetComponent <Animator>().enabled = false;
  }

  IEnumerator WaitForSlowMotion()
  {
    yield return new WaitForSeconds (0.6f );
    Time.timeScale = 0.5f;
    StartCoroutine(WaitForStopSlowMotion());
  }

  IEnumerator WaitForStopSlowMotion()
  {
    yield return new WaitForSeconds(0.5f );
    Time.timeScale = 1f;
  }
  #endregion Coroutines

}
