/*
 * Scores the object it sits on when a Player or FinalPlayer object hits it or when it falls into a
 * ScoreFloor trigger, with separate rules for the two modes. In ball-based mode, a hit plays a
 * sound, reshapes the hitting body's velocity by the pointer's screen x and spawns a particle.
 * Scoring waits for the floor, and counting NumberOfBarrels down to 0 completes the level. In
 * time-based mode, a regular object scores on the hit itself and raises a multiplier capped at 9;
 * one that reaches the floor unhit resets the multiplier. scoredOnce is per instance, so each
 * object scores at most once.
 */
using UnityEngine;
using System.Collections;

public class HitController : MonoBehaviour {

	public static HitController instance;

	bool scoredOnce;
	bool isTouched;

	void Awake(){
		instance = this;
	}

	void OnCollisionEnter(Collision target){

		if (target.gameObject.CompareTag ("Player") || target.gameObject.CompareTag ("FinalPlayer")) {
			if(TheGameController.instance.LoadedScene.Equals ("GamePlay_BallBased")){
				SoundManager.instance.Sounds [2].PlayOneShot (SoundManager.instance.CanHitClip [Random.Range (0, SoundManager.instance.CanHitClip.Length)]);

				if (target.gameObject.GetComponent<Rigidbody> () != null) {


					// A pointer x in (0,150) keeps 1.5× the horizontal speed, (600,720) reverses
					// it at 1.5×, and anywhere else stops the body; y and z speed are always
					// zeroed. For example, vx 4 becomes 6 at x 100, or −6 at x 650.
					if (Input.mousePosition.x > 0f && Input.mousePosition.x < 150f) {
						target.gameObject.GetComponent<Rigidbody> ().velocity = new Vector3 (target.gameObject.GetComponent<Rigidbody>().velocity.x * 1.5f, target.gameObject.GetComponent<Rigidbody>().velocity.y * 0f, target.gameObject.GetComponent<Rigidbody>().velocity.z * 0f);
					} else if (Input.mousePosition.x > 600f && Input.mousePosition.x < 720f) {
						target.gameObject.GetComponent<Rigidbody> ().velocity = new Vector3 (target.gameObject.GetComponent<Rigidbody>().velocity.x * -1.5f, target.gameObject.GetComponent<Rigidbody>().velocity.y * 0f, target.gameObject.GetComponent<Rigidbody>().velocity.z * 0f);
					} else {
						target.gameObject.GetComponent<Rigidbody> ().velocity = new Vector3 (target.gameObject.GetComponent<Rigidbody>().velocity.x * 0f, target.gameObject.GetComponent<Rigidbody>().velocity.y * 0f, target.gameObject.GetComponent<Rigidbody>().velocity.z * 0f);
					}


				}

				// The particle is removed after 1.5 s.
				GameObject obj = Instantiate(VariableManager.instance.CylinderParticle, target.transform.position, Quaternion.identity);
				Destroy (obj, 1.5f);
			}
				

			if (TheGameController.instance.LoadedScene.Equals ("GamePlay_TimeBased")) {
				// Only objects whose name contains TimelyBarrel_Regular score; any other object
				// that is hit just drops.
				if (gameObject.name.Contains ("TimelyBarrel_Regular")) {
					if (scoredOnce == false) {
						SoundManager.instance.Sounds [13].Play ();
						scoredOnce = true;
						// The current multiplier is added before it is raised: score 10 with
						// multiplier 3 becomes 13, and the multiplier becomes 4.
						VariableManager.instance.GameplayScore = VariableManager.instance.GameplayScore + VariableManager.instance.ScoreMultiplier;
						VariableManager.instance.ScoreText.GetComponent<TextMesh> ().text = "" + VariableManager.instance.GameplayScore;

						// The record banner and sound fire once per run through HighScoredOnce,
						// but the stored high score is rewritten on every higher score.
						if (VariableManager.instance.GameplayScore > TheGameController.instance.GetHighScoreTimeBased ()) {
							if (VariableManager.instance.HighScoredOnce == false) {
								VariableManager.instance.HighScoredOnce = true;
								VariableManager.instance.NewRecord.SetActive (true);
								SoundManager.instance.Sounds [9].Play ();
							}
							TheGameController.instance.SetHighScoreTimeBased (VariableManager.instance.GameplayScore);
						}
						if (VariableManager.instance.ScoreMultiplier >= 9) {
							
							VariableManager.instance.ScoreMultiplier = 9;
						} else {
							VariableManager.instance.ScoreMultiplier = VariableManager.instance.ScoreMultiplier + 1;
						}

						VariableManager.instance.ScoreMultiplierObject.SetActive (true);
						VariableManager.instance.ScoreMultiplierText.GetComponent<TextMesh> ().text = "" + VariableManager.instance.ScoreMultiplier;


						// Releases the body: kinematic is turned off, the constraints are replaced
						// so only rotation stays frozen, and a downward push of 500 is added. The
						// object is destroyed a second later.
						GetComponent<Rigidbody> ().isKinematic = false;
						GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
						GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;
						GetComponent<Rigidbody> ().AddForce (-Vector3.up * 500f);
						Destroy (gameObject, 1f);
					}

				} else {
					GetComponent<Rigidbody>().isKinematic = false;
					GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
					GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;
					GetComponent<Rigidbody> ().AddForce (-Vector3.up * 500f);
					Destroy(gameObject, 1f);
				}

			}
		}

	}





	IEnumerator LoadAd(){
		// Requests an interstitial after a one-second delay.
		yield return new WaitForSeconds (1f);
		InterstitialAdForNextLevel.instance.ShowInterstitial (0);
	}

	void OnTriggerEnter(Collider target){
		if (target.CompareTag ("ScoreFloor")) {
			if (TheGameController.instance.LoadedScene.Equals ("GamePlay_BallBased")) {	// for ball based
				if (scoredOnce == false) {
					scoredOnce = true;

					// Makes the body kinematic 0.1 s later, so it stays where it landed.
					StartCoroutine (SetKinematic ());

					VariableManager.instance.GameplayScore = VariableManager.instance.GameplayScore + VariableManager.instance.ScoreMultiplier;
					VariableManager.instance.ScoreText.GetComponent<TextMesh> ().text = "" + VariableManager.instance.GameplayScore;
					if (VariableManager.instance.GameplayScore > TheGameController.instance.GetHighScoreBallBased ()) {
						if (VariableManager.instance.HighScoredOnce == false) {
							VariableManager.instance.HighScoredOnce = true;
							VariableManager.instance.NewRecord.SetActive (true);
							SoundManager.instance.Sounds [9].Play ();
						}
						TheGameController.instance.SetHighScoreBallBased (VariableManager.instance.GameplayScore);
					}

					// Each scoring object lowers the count, and reaching 0 completes the level.
					TheGameController.instance.NumberOfBarrels--;

					if (TheGameController.instance.NumberOfBarrels == 0) {
						// A previous player tagged FinalPlayer is retagged Player before the
						// level-complete sound and panel.
						if (VariableManager.instance.PreviousPlayer != null) {
							if (VariableManager.instance.PreviousPlayer.CompareTag ("FinalPlayer")) {
								VariableManager.instance.PreviousPlayer.tag = "Player";
							}
						}
						// Random.Range with ints excludes the upper bound, so it picks 0, 1 or 2,
						// and LevelCompleteClip needs at least three clips.
						SoundManager.instance.Sounds [7].PlayOneShot (SoundManager.instance.LevelCompleteClip[Random.Range (0, 3)]);
						GamePlayController.instance.NextLevelFontPanel.SetActive (true);
						StartCoroutine (LoadAd ());
					}
				}
			} else {   // for time based
				
				// A regular object that reaches the floor without being hit resets the multiplier
				// to 1 and hides its display. Every object that enters the floor in this mode is
				// destroyed.
				if (gameObject.name.Contains ("TimelyBarrel_Regular") && scoredOnce == false) {
					VariableManager.instance.ScoreMultiplier = 1;
					VariableManager.instance.ScoreMultiplierObject.SetActive (false);
				}
					
				Destroy (gameObject);
			}

		}

	}


	// On clicking next level button, operation to run 
	public void LoadNextBarrel() {
		// Resumes first if paused; in both cases the barrels are replaced after 0.5 s.
		if (VariableManager.instance.isPaused == true) {
			GamePlayController.instance.ResumeGame (GamePlayController.instance.PauseButton);
			StartCoroutine (WaitToLoadNewBarrels ());
		} else {
			StartCoroutine (WaitToLoadNewBarrels ());
		}
	}

	IEnumerator SetKinematic() {
		yield return new WaitForSeconds (0.1f);
		GetComponent<Rigidbody> ().isKinematic = true;
	}

	IEnumerator WaitToLoadNewBarrels() {
		yield return new WaitForSeconds (0.5f);
		// Destroys the current set through SpawnController before spawning a new one.
		SpawnController.instance.DestroyBarrel (SpawnController.instance.BarrelClone);	// Destroying all barrels
		SpawnController.instance.CreateBarrel ();   // Creating new Barrel
	}

	IEnumerator WaitToResetTimeScale() {
		yield return new WaitForSeconds (0.1f);
		isTouched = false;
		Time.timeScale = 1f;
	}

}
