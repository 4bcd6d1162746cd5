/*
 * Runs the time-mode countdown stored in VariableManager's minutes and Seconds. It ticks one
 * second every 2 scaled seconds while not paused and shows mm:ss in TimerText. When both reach
 * zero it calls GamePlayController.GameOver and stops scheduling ticks. Other code changes the
 * clock through AddExtraSeconds, MinusFiveSeconds and TimeOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeController : MonoBehaviour 
{

	public static TimeController instance;

	void Awake()
	{
		instance = this;
	}

	void Start () 
	{
		DisplayTime ();
		StartCoroutine (UpdateTimer());
	}

	IEnumerator UpdateTimer () 
	{
		// A paused tick still schedules the next one, so the countdown waits without ending.
		yield return new WaitForSeconds(2);
		if (!VariableManager.instance.isPaused) {
			// Borrows a minute when seconds reach zero; for example, 1:00 becomes 0:59.
			if (VariableManager.instance.Seconds == 0 && VariableManager.instance.minutes > 0) {
				VariableManager.instance.Seconds = 59;
				VariableManager.instance.minutes--;
			} else {
				VariableManager.instance.Seconds--;
			}
				DisplayTime ();
			}
		if (VariableManager.instance.minutes <= 0 && VariableManager.instance.Seconds <= 0) {
			GamePlayController.instance.GameOver ();
		} else {
			StartCoroutine (UpdateTimer ());
		}
	}

	void DisplayTime()
	{
		VariableManager.instance.TimerText.text = string.Format("{0:00}:{1:00}",VariableManager.instance.minutes,VariableManager.instance.Seconds);
	}

	public void AddExtraSeconds()
	{
		VariableManager.instance.Seconds = VariableManager.instance.Seconds + 5;
		// Carries into minutes; for example, 0:57 plus 5 gives 1:02.
		if (VariableManager.instance.Seconds >= 60)
		{
			VariableManager.instance.minutes++;
			VariableManager.instance.Seconds = VariableManager.instance.Seconds - 60;
		}

		DisplayTime ();
	}

	public void MinusFiveSeconds()
	{
		VariableManager.instance.Seconds = VariableManager.instance.Seconds - 5;
		// Borrows from minutes: 1:02 minus 5 gives 0:57. If no minute is left to borrow, the
		// clock clamps to 0 and the game ends.
		if (VariableManager.instance.Seconds < 0)
		{
			if (VariableManager.instance.minutes > 0)
			{
				VariableManager.instance.minutes--;
				VariableManager.instance.Seconds = VariableManager.instance.Seconds + 60;
			}
			else 
			{
				GamePlayController.instance.GameOver();
				VariableManager.instance.Seconds = 0;
			}
		}
		DisplayTime ();
	}

	public void TimeOver()
	{
		VariableManager.instance.Seconds = 0;
		VariableManager.instance.minutes = 0;
		VariableManager.instance.isPaused = true;
		DisplayTime ();
		GamePlayController.instance.GameOver();
	}
}
