/*
 * Waits 0.1 s after the loading scene starts, then loads the gameplay scene named by
 * TheGameController's LoadedScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (LoadGamePlay());
	}

	IEnumerator LoadGamePlay() {
		yield return new WaitForSeconds (0.1f);
		SceneManager.LoadScene (TheGameController.instance.LoadedScene);
	}

}
