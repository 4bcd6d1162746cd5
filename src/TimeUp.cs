/*
 * The first Player collision plays a sound, shows a short-lived time-up text here and calls
 * TimeController.TimeOver. TimeUpVariable keeps later hits from repeating this.
 */
using UnityEngine;

public class TimeUp : MonoBehaviour {

	bool TimeUpVariable;

	void OnCollisionEnter(Collision target){
		if (target.gameObject.CompareTag ("Player")) {
			TimeUpMethod ();

		}
	}

	void TimeUpMethod() {
		
		if (TimeUpVariable == false) {
			SoundManager.instance.Sounds [15].Play ();
			TimeUpVariable = true;
			GameObject obj = Instantiate (VariableManager.instance.TimeUpText, transform.position, Quaternion.identity);
			Destroy (obj, 1.5f);
			TimeController.instance.TimeOver ();
		}
	} 
		
		
}
