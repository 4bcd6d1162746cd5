using UnityEngine;

public class RBController : MonoBehaviour {



	Rigidbody _rb;

	// Use this for initialization
	void Start () {
		_rb = GetComponent <Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Holds the body still and upright while the flag is set, except after game over so it can
		// fall.
		if (VariableManager.instance.isPaused && !VariableManager.instance.isGameOver) {
			_rb.isKinematic = true;
			transform.eulerAngles = new Vector3 (0f, 0f, 0f);
		} else {
			_rb.isKinematic = false;
		}
	}


}
