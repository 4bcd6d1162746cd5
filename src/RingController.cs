using UnityEngine;

public class RingController : MonoBehaviour {

	void OnTriggerEnter(Collider target) {
		if (target.CompareTag ("Player")) {
		}
	}
}
