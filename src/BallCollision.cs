/*
 * Destroys any Player- or FinalPlayer-tagged object that hits this object. In the ball-based
 * scene, a FinalPlayer hit first starts a recurring check. That check ends the game once all
 * barrel rigidbodies sleep while barrels remain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class BallCollision : MonoBehaviour {


private bool _RbInMotion ;

  void OnCollisionEnter (Collision target) {
  
    if (target.gameObject.CompareTag ("FinalPlayer")) {
      if (SceneManager.GetActiveScene ().name.Equals ("GamePlay_BallBased")) {
        StartCoroutine (CheckForBarrelRB ());
      }
      Destroy (target.gameObject);

    }
    if (target.gameObject.CompareTag ("Player")) {
      Destroy (target.gameObject);
    }
  }

  IEnumerator CheckForBarrelRB () {


    // Waiting any positive time yields at least one frame, so the barrels get to react before
    // their state is read.
    yield return new WaitForSeconds (.0000000001f);


    // With an empty BarrelRB array the loop never runs, and _RbInMotion keeps its previous value,
    // which is false on the first run.
    for (int i = 0; i < VariableManager.instance.BarrelRB.Length; i++) {
      if (!VariableManager.instance.BarrelRB[i].IsSleeping ()) {
        _RbInMotion = true;
        break;
      }
      else {
        _RbInMotion = false;
      }
    }

    if (!_RbInMotion && TheGameController.instance.NumberOfBarrels > 0) {

      GamePlayController.instance.GameOver ();

    }

    else if (!VariableManager.instance.BarrelCloneGenerated) {

      // Re-checks on the next frame until barrels settle or a clone is flagged as generated.
      StartCoroutine (CheckForBarrelRB ());
    }

  }
}
