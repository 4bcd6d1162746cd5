/*
 * Spawns a ball and a barrel set every six seconds from the first frame. Each ball is tweened
 * toward the target point and also given a forward velocity. One second after each spawn, a
 * coroutine sets world gravity to zero. Every clone is destroyed six seconds after it is created.
 */
using UnityEngine;
using System.Collections;


public class AutoBallThrow : MonoBehaviour {
  [Header("Ball")]
  [SerializeField]
  Transform SpwanPoint;
  [SerializeField]
  GameObject PlayerPrefab;
  [SerializeField]
  GameObject TargetPoint;

  [Header("BarlleField")]
  [SerializeField]
  GameObject BarrelsPrefab;
  [SerializeField]
  GameObject BarrleTarget;
  [Space(5)]

  [Header("Animation")]
  [SerializeField]
  Animator _Camera_anim;
  void Start () {

	  
    InvokeRepeating ("BallThrow", 0f, 6f);
    InvokeRepeating ("Barrle", 0f, 6f);

  }


  void BallThrow()
  {
    GameObject clone = Instantiate (PlayerPrefab, SpwanPoint.position, transform.rotation);

    LeanTween.move (clone , TargetPoint.transform.position, .8f);

    // The velocity is set while the tween is already moving the clone, so both act on it at the
    // same time.
    clone.GetComponent<Rigidbody>().velocity = clone.transform.forward * 25;

    StartCoroutine (SetGravity ());

    Destroy (clone , 6f);

    _Camera_anim.StopPlayback();

  }

  void Barrle()
  {
    GameObject clone = Instantiate (BarrelsPrefab);

    StartCoroutine (SetGravity ());

    Destroy (clone  , 6f);
  }


  IEnumerator SetGravity()
  {
    yield return new WaitForSeconds (1f);

    // Physics.gravity is global, so this zeroes gravity for every rigidbody in the scene, and
    // nothing in this class restores it.
    Physics.gravity = new Vector3 (0f, 0f, 0f);
    Physics.bounceThreshold = 10f;

  }

}
