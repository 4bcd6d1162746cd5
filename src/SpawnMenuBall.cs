/*
 * Spawns menu balls from the Ball prefab and keeps the newest in CurrentPlayer for
 * MenuBallController to throw. It returns to MainMenu on Escape or Back. After 8 seconds it shows
 * the hand hint if the current ball's throw has not started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnMenuBall : MonoBehaviour {
	public static SpawnMenuBall instance;
	public GameObject Ball;
	[HideInInspector]
	public GameObject CurrentPlayer;
	[SerializeField]
	GameObject Hand_Obj,BackButton;

	void Awake()
	{
		instance = this;
	}

	void Start ()
	{		
		Ins_ball();
		StartCoroutine (StartInstruction());
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			SoundManager.instance.Sounds [0].Play ();
			Back ();
		}
	}

	public void Back()
	{		
		SoundManager.instance.Sounds [0].Play ();
		Application.LoadLevel("MainMenu");
	}

	public void Ins_ball() 
	{
		CurrentPlayer = Instantiate(Ball);
	}

	IEnumerator StartInstruction()
	{
		yield return new WaitForSeconds(8f);
		if (MenuBallController.instance.ThrowStarted == false)
		{
			Hand_Obj.SetActive(true);
		}
	}
}
