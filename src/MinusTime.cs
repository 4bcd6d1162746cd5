/*
 * The first Player collision plays a sound, shows a short-lived minus-five text at this spot and
 * has TimeController take time off. TimeMinus blocks every later hit.
 */
using UnityEngine;

public class MinusTime : MonoBehaviour {

	bool TimeMinus;

	void OnCollisionEnter(Collision target){
		if (target.gameObject.CompareTag ("Player")) {
			MinusFiveSeconds ();

		}
	}

	void MinusFiveSeconds() {
		if (TimeMinus == false) {
			SoundManager.instance.Sounds [14].Play ();
			TimeMinus = true;
			GameObject obj = Instantiate (VariableManager.instance._5MinusText, transform.position, Quaternion.identity);
			Destroy (obj, 1.5f);
			TimeController.instance.MinusFiveSeconds ();
		}
	}




}
