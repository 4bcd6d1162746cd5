/*
 * Runs the main menu. Start records the current gravity so PlayGame can restore it and shows the
 * saved extra-ball count, which EarnExtraBall raises. The menu also handles the exit confirmation,
 * the settings panel and link buttons. Escape alternates between opening and cancelling the
 * confirmation unless settings are open. Panels close by playing an out animation, and
 * DisableButtons hides them half a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MenuController : MonoBehaviour {

	private Vector3 InitialPhysicsGravity;
	private float GravityX, GravityY, GravityZ;

	[SerializeField]
	private Text extraBallText;

	private int extraBall;


	[SerializeField]
	private GameObject Exit_FronPanel;
	[SerializeField]
	private GameObject Volume;
	[SerializeField]
	private GameObject Confirmation;

	[SerializeField]
	private GameObject MoreGamePanel;

	bool isEscPressed, isSettingOpen;


	// Use this for initialization
	void Start () {
		GravityX = Physics.gravity.x;
		GravityY = Physics.gravity.y;
		GravityZ = Physics.gravity.z;

		isEscPressed = false;

		extraBall = TheGameController.instance.GetExtraBall ();
		extraBallText.text =  "" + extraBall;


	}

	void Update() {
		// Escape is ignored while settings are open, so the confirmation never opens on top of the
		// Volume panel.
		if (Input.GetKeyDown (KeyCode.Escape) && isSettingOpen == false) {
			SoundManager.instance.Sounds [0].Play ();
			if (isEscPressed == false) {
				isEscPressed = true;
				LoadConfirmation ();
			} else {
				isEscPressed = false;
				CancelExit ();
			}
		}
	}



	public void LoadConfirmation(){
		Exit_FronPanel.SetActive (true);
		Confirmation.SetActive (true);
	}

	public void ExitGame() {
		
		Application.Quit ();
	}

	public void CancelExit() {
		// Clears isEscPressed, so a cancel made with the button leaves the next Escape press
		// opening the confirmation again.
		isEscPressed = false;
		Confirmation.GetComponent<Animator>().Play ("ConfirmationOut");
		StartCoroutine (DisableButtons(Confirmation));
		Application.OpenURL ("market://details?id=" + "com.brasanor.bottleshoot3d");
	}



	IEnumerator DisableButtons(GameObject obj) {
		yield return new WaitForSeconds (0.5f);
		Exit_FronPanel.SetActive (false);
		obj.SetActive (false);
	}


	//FOR MENU BUTTONS
	public void PlayGame() {
		InterstitialAdForPlay.instance.ShowInterstitial (0);
		SoundManager.instance.Sounds [0].Play ();
		// Restores the gravity recorded in Start before loading PlayMode.
		Physics.gravity = new Vector3 (GravityX, GravityY, GravityZ);
		Application.LoadLevel ("PlayMode"); 
	}

	/// <summary>
	/// Each call adds one and saves it at once; for example, 3 becomes 4 both in storage and on the
	/// label.
	/// </summary>
	public void EarnExtraBall() {
		SoundManager.instance.Sounds [0].Play ();
		extraBall++;
		TheGameController.instance.SetExtraBall (extraBall);
		extraBallText.text = "" + extraBall;
	}


	public void OpenSettings() {

		isSettingOpen = true;
		Exit_FronPanel.SetActive (true);
		Volume.SetActive (true);
	}

	/// <summary>
	/// Plays the Volume out animation; DisableButtons hides the panel and the shared front panel
	/// 0.5 s later.
	/// </summary>
	public void CloseSettings() {
		isSettingOpen = false;
		Volume.GetComponent<Animator> ().Play ("VolumeOut");
		StartCoroutine (DisableButtons (Volume));

	}


	public void MoreGameClick(string url) {
		Application.OpenURL (url);
	}


	public void OpenMoreGamePanel() {
		MoreGamePanel.SetActive (true);
	}

	public void HideMoreGamePanel() {
		MoreGamePanel.SetActive (false);
	}



}
