/*
 * At start, launches the object upward with a random force of 1000 to 1149 and picks a
 * whole-number spin per frame for each axis (x −4..3, y −3..2, z −2..1). While isPaused is set,
 * the spin stops and the Rigidbody is held kinematic.
 */
using UnityEngine;

public class RandomRotation : MonoBehaviour
{
		float degreeX, degreeY, degreeZ;
	Rigidbody rb;

	bool kinematicTrueDone, KinematicFalseDone;

		// Use this for initialization
		void Start ()
		{
		degreeX = Random.Range(-4, 4);
		degreeY = Random.Range(-3, 3);
		degreeZ = Random.Range(-2, 2);
		GetComponent<Rigidbody>().AddForce(Vector3.up * Random.Range(1000, 1150));
		rb = gameObject.GetComponent<Rigidbody> ();
		}
	
		// Update is called once per frame
		void Update ()
		{
		if (!VariableManager.instance.isPaused) {
			transform.Rotate (degreeX, degreeY, degreeZ);

		} 

		 if (VariableManager.instance.isPaused) {

				kinematicTrueDone = true;
				rb.isKinematic = true;
			} else if (!VariableManager.instance.isPaused) {
				KinematicFalseDone = true;
				rb.isKinematic = false;
			}





		}
}
