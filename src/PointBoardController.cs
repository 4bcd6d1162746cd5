/*
 * Turns mouse clicks on 3D board objects into game actions by switching on the object's name.
 * PauseGame and ResumeGame rename the pause board between Pause and Resume, so one object serves
 * both cases.
 */
using UnityEngine;
using System.Collections;

public class PointBoardController : MonoBehaviour {

	void OnMouseDown(){		

		switch(gameObject.name) {
		case "Pause":
			GamePlayController.instance.PauseGame (gameObject);
			break;
		case "Resume":
			GamePlayController.instance.ResumeGame (gameObject);
			break;
		case "Restart":
			GamePlayController.instance.RestartGame ();
			break;
		
		case "Sound":
			SoundManager.instance.ChangeSoundMaterial ();
			break;
		
		case "Music":
			SoundManager.instance.ChangeMusicMaterial ();
			break;
		
		case "Back":
			// Back and Information first resume play, so the pause panel closes before the
			// confirmation or instruction panel opens.
			GamePlayController.instance.ResumeGame (GamePlayController.instance.PauseButton);
			GamePlayController.instance.LoadConfirmation ();
			break;
		
		case "Next":
			GamePlayController.instance.NextInstruction ();
			break;
		
		case "Previous":
			GamePlayController.instance.PreviousInstruction ();
			break;
		case "OK":
			GamePlayController.instance.CloseInstructionPanel ();
			break;
		
		case "Information":
			GamePlayController.instance.ResumeGame (GamePlayController.instance.PauseButton);
			GamePlayController.instance.OpenInstructionPanel ();

			break;

		default:
			// Any other name just gives the object's Rigidbody a small velocity nudge.
			transform.GetComponent <Rigidbody> ().velocity = new Vector3 (1f, 1f, 1f);
			break;
		}

	}

	IEnumerator BlurEffect(bool flag, float _wait) {
		yield return new WaitForSeconds (_wait);
		VariableManager.instance.FrontPanel3D.SetActive (flag);

		if (flag) {
			transform.parent.GetComponent <Rigidbody> ().velocity = new Vector3 (5f, 5f, 5f);
		}

	}
}
