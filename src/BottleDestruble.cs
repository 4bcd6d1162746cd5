/*
 * Breaks a bottle when an object tagged Player hits it: the intact BottleParent child is hidden,
 * every piece in bottleChild is shown, RandomRotation is switched off and a random can-hit clip
 * plays.
 */
using UnityEngine;

public class BottleDestruble : MonoBehaviour {

	[SerializeField]
	private GameObject[] bottleChild;


	void OnCollisionEnter(Collision target){

		if (target.gameObject.CompareTag ("Player")) {
			transform.FindChild ("BottleParent").gameObject.SetActive (false);
			for (int i = 0; i < bottleChild.Length; i++) {
				bottleChild [i].SetActive (true);
				transform.GetComponent<RandomRotation> ().enabled = false;
				SoundManager.instance.Sounds [2].PlayOneShot (SoundManager.instance.CanHitClip [Random.Range (0, SoundManager.instance.CanHitClip.Length)]);
			}
		}

	}

}
