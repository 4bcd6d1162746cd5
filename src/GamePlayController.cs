/*
 * Runs the gameplay scene's flow and UI: per-mode setup in Start, Escape and pause handling, the
 * exit confirmation, the instruction board, game over with the extra-ball retry, restart and the
 * return to the menu. Other scripts reach it through the static instance set in Awake. It works
 * mostly through shared flags on VariableManager.instance (isPaused, isInsrtucationOpen,
 * isGameOver), which scripts such as RandomRotation read every frame. Panels close in two steps:
 * an out animation plays at once, and a coroutine deactivates the objects after a fixed wait or a
 * clip length. The mode is chosen by comparing TheGameController.instance.LoadedScene with the two
 * gameplay scene names.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GamePlayController : MonoBehaviour {

	public static GamePlayController instance;

	[SerializeField]
	private GameObject GameOverPanel;

	[SerializeField]
	private GameObject UseExtraBallButton;

	/// <summary>
	/// Local copy of the saved extra-ball count, read in Start only in ball-based mode. CloseGOP
	/// decrements it and writes it back, and GameOver shows the retry button only while it is above
	/// zero.
	/// </summary>
	private int availableExtraBalls;

	[SerializeField]
	private Animator GOPPanelAnimator;

	[SerializeField]
	private Animator TryAgainTextAnimator;

	[SerializeField]
	private Animator UseExtraBallTextAnimator;

	[SerializeField]
	private Animator BackAnimator;

	[SerializeField]
	private Animator RefreshBtnAnim;

	[SerializeField]
	private AnimationClip GOPClip;

	public GameObject PauseButton;
	[SerializeField]
	public GameObject Exit_FronPanel;
	[SerializeField]
	public GameObject Confirmation;
	[SerializeField]
	public GameObject NextLevelFontPanel;

	/// <summary>
	/// Flips on each Escape press, so alternate presses open and then cancel the exit confirmation.
	/// </summary>
	bool isEscPressed;

	/// <summary>
	/// Index of the instruction page on show. Next and PreviousInstruction wrap it within 0..3, so
	/// instructions and instructionText each need at least four entries, paired by index.
	/// </summary>
	int instructionCount;

	[SerializeField]
	private GameObject InstructionPanel;
	[SerializeField]
	private GameObject InstructionBlurPanel;
	[SerializeField]
	private GameObject InstructionBoard;

	[SerializeField]
	private GameObject[] instructions;
	[SerializeField]
	private GameObject[] instructionText;


	void Awake(){
		instance = this;
	}


	// Use this for initialization
	void Start () {
		VariableManager.instance.isPaused = false;
		isEscPressed = false;
		VariableManager.instance.ScoreText.GetComponent<TextMesh> ().text = "" + 0;

		// Time-based mode runs the whole scene at double speed; BackToMainMenu sets the scale back
		// to 1.
		if (TheGameController.instance.LoadedScene.Equals ("GamePlay_TimeBased")) {
			Time.timeScale = 2f;
		}

		// Ball Based Mode
		if (TheGameController.instance.LoadedScene.Equals ("GamePlay_BallBased")) {
			
			// LeftBallMaterial is indexed directly by the ball count, so it needs an entry for
			// each count that can occur; after RestartGame, for example, element 5 is read.
			VariableManager.instance.LeftBalls.GetComponent<Renderer> ().sharedMaterial = VariableManager.instance.LeftBallMaterial [TheGameController.instance.NumberOfBalls];
			VariableManager.instance.HighScoreText.GetComponent<TextMesh> ().text = "" + TheGameController.instance.GetHighScoreBallBased ();

			// Starts false on every load; UseExtraBall sets it when a retry is taken.
			VariableManager.instance.usingExtraBall = false;

			availableExtraBalls = TheGameController.instance.GetExtraBall ();

			// Starts the 8-second check that shows the hand hint if no ball has been thrown by
			// then.
			StartCoroutine (StartInstruction ());

		} else if (TheGameController.instance.LoadedScene.Equals ("GamePlay_TimeBased")) {
			VariableManager.instance.HighScoreText.GetComponent<TextMesh> ().text = "" + TheGameController.instance.GetHighScoreTimeBased ();
		}


	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape does nothing while the instruction panel is open, so paging through the
			// instructions is not interrupted by the confirmation.
			if (isEscPressed == false && VariableManager.instance.isInsrtucationOpen == false) {
				isEscPressed = true;
				LoadConfirmation ();
			} else if (VariableManager.instance.isInsrtucationOpen == false) {
				isEscPressed = false;
				CancelLoadingMenu ();
			}
		}
	}

	void OnApplicationPause() {
		// Puts the game into the same pause state as the on-screen Pause board, using PauseButton
		// as the board to flip.
		PauseGame (PauseButton);
	}

	#region for confirmation panel

	/// <summary>
	/// Pauses the shared state and shows three objects: the front panel, the transparent panel and
	/// the confirmation. DisableButtons hides the same three.
	/// </summary>
	public void LoadConfirmation(){
		VariableManager.instance.isPaused = true;

		Exit_FronPanel.SetActive (true);
		VariableManager.instance.TransparentPanel3D.SetActive (true);
		Confirmation.SetActive (true);

	}



	#endregion

	#region for instruction panel

	public void OpenInstructionPanel() {
		VariableManager.instance.isPaused = true;
		VariableManager.instance.isInsrtucationOpen = true;
		InstructionPanel.SetActive (true);
		// The velocity kick on the board's Rigidbody sets it moving as the panel appears; the
		// board always opens at page 0.
		InstructionBoard.GetComponent <Rigidbody> ().velocity = new Vector3 (5f, 5f, 5f);
		InstructionBlurPanel.SetActive (true);

		instructionCount = 0;
		instructions [instructionCount].SetActive (true);
		instructionText [instructionCount].SetActive (true);
	}

	/// <summary>
	/// Only the current page is hidden, because the paging methods keep just that one active.
	/// isPaused is cleared later, in WaitToCloseInstructionPanel, after a one-second wait for the
	/// out animation.
	/// </summary>
	public void CloseInstructionPanel() {
		InstructionBlurPanel.SetActive (false);
		VariableManager.instance.isInsrtucationOpen = false;

		instructions [instructionCount].SetActive (false);
		instructionText [instructionCount].SetActive (false);

		InstructionPanel.GetComponent<Animator> ().Play ("MainInstructionPanelOut");
		StartCoroutine (WaitToCloseInstructionPanel ());
	}

	// Cancel 
	public void CancelLoadingMenu() {
		// Plays the confirmation's out animation and resumes play; DisableButtons hides the
		// objects half a second later.
		Confirmation.GetComponent<Animator>().Play ("ConfirmationOut");
		ResumeGame (PauseButton);
		StartCoroutine (DisableButtons ());

	}



	#endregion



	public void NextLevelButton() { 
		// LoadNextBarrel resumes if paused and replaces the barrels after 0.5 s; the
		// level-complete panel is hidden on the same 0.5 s delay.
		HitController.instance.LoadNextBarrel ();
		StartCoroutine (WaitForFalseExitPanel ());
	}

	IEnumerator WaitForFalseExitPanel() {
		yield return new WaitForSeconds (.5f);
		NextLevelFontPanel.SetActive (false);
	}

	IEnumerator WaitToCloseInstructionPanel() {
		yield return new WaitForSeconds (1f);
		VariableManager.instance.isPaused = false;
		InstructionPanel.SetActive (false);
	}



	IEnumerator DisableButtons() {
		// Waits 0.5 s after the out animation starts, then hides the confirmation objects.
		yield return new WaitForSeconds (0.5f);
		VariableManager.instance.isPaused = false;
		Confirmation.SetActive (false);
		Exit_FronPanel.SetActive (false);
		VariableManager.instance.TransparentPanel3D.SetActive (false);

	}


	/// <summary>
	/// Renames the clicked board to Resume, so PointBoardController's name switch sends the next
	/// click to ResumeGame, and swaps its material to match. The front panel appears halfway
	/// through the pause panel's clip, while isPaused is set at once.
	/// </summary>
	public void PauseGame(GameObject current) {
		VariableManager.instance.PausePanelAnimator.Play ("PausePanelIn");


		current.name = "Resume";
		current.GetComponent <Renderer> ().sharedMaterial = VariableManager.instance.Resume;
		SoundManager.instance.Sounds [1].Play ();
		SoundManager.instance.Sounds [11].PlayOneShot (SoundManager.instance.PauseClip [0]);
		StartCoroutine (BlurEffect (true, VariableManager.instance.PausePanelAnimClip.length/2, current));

		VariableManager.instance.isPaused = true;
	}

	/// <summary>
	/// Reverses PauseGame: the name goes back to Pause, and the front panel is hidden only after
	/// the full clip length.
	/// </summary>
	public void ResumeGame(GameObject current) {
		VariableManager.instance.PausePanelAnimator.Play ("PausePanelOut");

		current.name = "Pause";
		current.GetComponent <Renderer> ().sharedMaterial = VariableManager.instance.Pause;
		SoundManager.instance.Sounds [1].Play ();
		SoundManager.instance.Sounds [11].PlayOneShot (SoundManager.instance.PauseClip [1]);
		StartCoroutine (BlurEffect (false, VariableManager.instance.PausePanelAnimClip.length, current));

		VariableManager.instance.isPaused = false;
	}


	/// <summary>
	/// Shows or hides FrontPanel3D after the wait. When showing, it also kicks the Rigidbody on
	/// current's parent, so that parent must carry a Rigidbody.
	/// </summary>
	IEnumerator BlurEffect(bool flag, float _wait, GameObject current) {
		yield return new WaitForSeconds (_wait);
		VariableManager.instance.FrontPanel3D.SetActive (flag);

		if (flag) {
			current.transform.parent.GetComponent <Rigidbody> ().velocity = new Vector3 (5f, 5f, 5f);
		}
			
	}

	public void RestartGame() {

		// Resets the counters held on TheGameController: the ball count goes back to 5 and the
		// barrel counts to 0. It then reloads the scene named by LoadedScene.
		TheGameController.instance.BarrelPrefabCount = 0;

		TheGameController.instance.NumberOfBalls = 5;
		TheGameController.instance.NumberOfBarrels = 0;
		SceneManager.LoadScene (TheGameController.instance.LoadedScene); 
		SoundManager.instance.Sounds [1].Play ();


	}

	IEnumerator LoadAd(){
		yield return new WaitForSeconds (1f);
		InterstitialAdForNextLevel.instance.ShowInterstitial (0);
	}

	/// <summary>
	/// In time-based mode, the current player object is first pushed forward with a force of 175.
	/// </summary>
	public void GameOver() {
		if (TheGameController.instance.LoadedScene.Equals ("GamePlay_TimeBased")) {
			VariableManager.instance.CurrentPlayer.GetComponent<Rigidbody> ().AddForce (Vector3.forward * 175f);
		}

		// With isGameOver set alongside isPaused, the pause handling in RBController leaves
		// rigidbodies non-kinematic.
		VariableManager.instance.isGameOver = true;
		VariableManager.instance.isPaused = true;
		SoundManager.instance.Sounds [6].PlayOneShot (SoundManager.instance.GameOverClip[Random.Range (0, SoundManager.instance.GameOverClip.Length)]);
		VariableManager.instance.TransparentPanel3D.SetActive (true);
		GameOverPanel.SetActive (true);

		// In time-based mode Start never reads the saved count, so availableExtraBalls stays 0 and
		// the retry button is hidden. An interstitial is requested one second later.
		if (availableExtraBalls > 0) {
			UseExtraBallButton.SetActive (true);
		} else {
			UseExtraBallButton.SetActive (false);
		}

		StartCoroutine (LoadAd ());


	}

	/// <summary>
	/// Starts every game-over element's out clip at once; CloseGOP applies the retry after
	/// GOPClip's length.
	/// </summary>
	public void UseExtraBall() {
		VariableManager.instance.usingExtraBall = true;
		GOPPanelAnimator.Play ("TryAgainPanelOut");
		TryAgainTextAnimator.Play ("TryAgainTextOut");
		UseExtraBallTextAnimator.Play ("UseExtraBallOut");
		BackAnimator.Play ("BackOut");
		RefreshBtnAnim.Play ("RefreshSlidOut");
		StartCoroutine (CloseGOP ());
	}


	public void BackToMainMenu() {
		Time.timeScale = 1f;
		VariableManager.instance.isPaused = false;
		SceneManager.LoadScene ("MainMenu"); 
		TheGameController.instance.BarrelPrefabCount = 0;
		SoundManager.instance.Sounds [1].Play ();
	}

	/// <summary>
	/// Wraps from 3 back to 0, for example 3 → 0. It then walks instructions.Length and shows only
	/// the page at that index, using the same i for instructionText.
	/// </summary>
	public void NextInstruction() {
		InstructionBoard.GetComponent <Rigidbody> ().velocity = new Vector3 (5f, 5f, 5f);
				if (instructionCount < 3) {
			instructionCount++;
		} else {
			instructionCount = 0;
		}

		for (int i = 0; i < instructions.Length; i++) {
			if (i == instructionCount) {
				instructions [i].SetActive (true);
				instructionText [i].SetActive (true);
			} else {
				instructions [i].SetActive (false);
				instructionText [i].SetActive (false);
			}
		}


	}

	/// <summary>
	/// Wraps from 0 back to 3, for example 0 → 3, then shows only that page.
	/// </summary>
	public void PreviousInstruction() {
		InstructionBoard.GetComponent <Rigidbody> ().velocity = new Vector3 (5f, 5f, 5f);
		if (instructionCount > 0) {
			instructionCount--;
		} else {
			instructionCount = 3;
		}

		for (int i = 0; i < instructions.Length; i++) {
			if (i == instructionCount) {
				instructions [i].SetActive (true);
				instructionText [i].SetActive (true);
			} else {
				instructions [i].SetActive (false);
				instructionText [i].SetActive (false);
			}
		}


	}


	/// <summary>
	/// After 8 s, the hand hint appears only if no throw has started and no first ball has been
	/// thrown.
	/// </summary>
	IEnumerator StartInstruction() {
		yield return new WaitForSeconds (8f);
		if (BallController.instance.ThrowStarted == false && VariableManager.instance.FirstBallThrown == false) {
			VariableManager.instance.Hand_Obj.SetActive (true);
		}

	}

	/// <summary>
	/// Grants the retry: one more ball, one fewer saved extra ball written back, the ball display
	/// updated and a new ball spawned. For example, 0 balls with 2 extras becomes 1 ball with 1
	/// extra, and LeftBallMaterial[1] is shown.
	/// </summary>
	IEnumerator CloseGOP() {
		yield return new WaitForSeconds (GOPClip.length);
		GameOverPanel.SetActive (false);
		TheGameController.instance.NumberOfBalls++;
		availableExtraBalls--;
		TheGameController.instance.SetExtraBall (availableExtraBalls);
		VariableManager.instance.LeftBalls.GetComponent<Renderer> ().sharedMaterial = VariableManager.instance.LeftBallMaterial [TheGameController.instance.NumberOfBalls];
		SpawnController.instance.CreateBall ();  // Again create ball for new try
		VariableManager.instance.TransparentPanel3D.SetActive (false);
	}
}
