using UnityEngine;

public class RingController : MonoBehaviour {

	void OnTriggerEnter(Collider target) {
		if (target.CompareTag ("Player")) {
			// A ball through the ring adds five seconds in time mode and one ball in ball mode.
			if (TheGameController.instance.LoadedScene.Equals ("GamePlay_TimeBased")) {
				TimeController.instance.AddExtraSeconds ();
				Destroy (Instantiate (VariableManager.instance.ExtraTimeText, transform.position, Quaternion.identity), 1.5f);
			} else {
				TheGameController.instance.NumberOfBalls++;
				// Shown as the throw shows it: the ball material up to 5, the extra-ball board above.
				if (TheGameController.instance.NumberOfBalls <= 5) {
					VariableManager.instance.LeftBalls.GetComponent<Renderer> ().sharedMaterial = VariableManager.instance.LeftBallMaterial [TheGameController.instance.NumberOfBalls];
				} else {
					VariableManager.instance.ExtraBallObject.SetActive (true);
					VariableManager.instance.ExtraBallInBoardText.GetComponent<TextMesh> ().text = "" + (TheGameController.instance.NumberOfBalls - 5);
				}
				Destroy (Instantiate (VariableManager.instance.ExtraBallText, transform.position, Quaternion.identity), 1.5f);
				Destroy (Instantiate (VariableManager.instance.ExtraBallParticle, transform.position, Quaternion.identity), 1.5f);
			}
		}
	}
}
