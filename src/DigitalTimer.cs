using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown driven by InvokeRepeating that calls UIHandler.TimeOver when it reaches zero.
/// </summary>
public class DigitalTimer : MonoBehaviour
{

	public float MaxTime;
	public float CurrentTime = 0;
	public float CurrentTimeSeconds = 0;
	public string formatedTime;
	public Text TimerText;
	public UIHandler UIHandler;

	public bool isRunning = false;//to determine if it's already running

	/// <summary>
	/// Tick repeats every Interval/60 s and subtracts Interval, so CurrentTime falls 60 per real
	/// second: 10000 lasts about 167 s.
	/// </summary>
	private float Interval = 7f;
	// Use this for initialization
	void Start()
	{

		// Levels 0 to 9 set MaxTime here; any other level keeps the inspector value.
		if (GamePlayController.LevelNO == 0) {
			MaxTime = 10000f;
			print ("sad");
		}
		if (GamePlayController.LevelNO == 1) {
			MaxTime = 10000f;
		}
		if (GamePlayController.LevelNO == 2) {
			MaxTime = 12000f;
		}
		if (GamePlayController.LevelNO == 3) {
			MaxTime = 12000f;
		}
		if (GamePlayController.LevelNO == 4) {
			MaxTime = 13000f;
		}
		if (GamePlayController.LevelNO == 5) {
			MaxTime = 13000f;
		}
		if (GamePlayController.LevelNO == 6) {
			MaxTime = 14000f;
		}
		if (GamePlayController.LevelNO == 7) {
			MaxTime = 14000f;
		}
		if (GamePlayController.LevelNO == 8) {
			MaxTime = 18000f;
		}
		if (GamePlayController.LevelNO == 9) {
			MaxTime = 18000f;
		}
		StartTimer (MaxTime);
	}

	void TimerTickMS()
	{
		CurrentTime -= Interval;//progress bar software is inverted

		//checking against stopping
		TimeOver();
	}

	void Update() {

		// Real seconds left, since CurrentTime drops 60 per second.
		CurrentTimeSeconds = CurrentTime / 60;
		formatedTime = GetTImeValueFormated ();	
		TimerText.text = GetTImeValueFormated ();


	}

	//resetting

	public void ResetTimer()
	{
		CurrentTime = MaxTime;
	}

	string GetTImeValueFormated()
	{


		// Hours and minutes of CurrentTime read as real minutes and seconds: 10000 shows 02:46.
		System.TimeSpan t = System.TimeSpan.FromSeconds(CurrentTime);

		string answer = string.Format("{0:D2}:{1:D2}", t.Hours, t.Minutes);
		return answer;

	}



	//CALLED STATEMENT
	public void StartTimer(float startTime)//called timerstart, MaxTime comes as startTime
	{

		//VERIFY AND CHECK FOR THE CURRENT TIMER


		//cancelling current timer
		if (isRunning) {
			// Cancel first so two repeating ticks never stack.
			CancelInvoke ("TimerTickMS");
		}

		Debug.Log ("StartTimer " + startTime);

		//restrts timer under time
		InvokeRepeating ("TimerTickMS", Interval / 60, Interval / 60);
		isRunning = true;//should run now

		//present time being
		CurrentTime = startTime;


		TimerText.text = GetTImeValueFormated ();


	}

	public void StopTimer()
	{
		if (isRunning) {
			isRunning = false;//stops it from running
			CancelInvoke ("TimerTickMS");
		}
	}


	public void TimeOver()//same as Tick but checks the limit
	{
		// Steps of 7 can leave CurrentTime slightly below zero; cancelling the tick makes this
		// fire once.
		if (CurrentTime <= 0) {
			Debug.Log ("Time's Up . . . . .. . . . .  .");

			CancelInvoke ("TimerTickMS");//you also stop the whole thing from happening in this case, IMPORTANT

			UIHandler.TimeOver ();
		}
	}


	public void PauseTimer()//timer pauses when called
	{
		// CurrentTime is kept, so ResumeTimer continues from the same value.
		if (isRunning) {
			isRunning = false;
			CancelInvoke ("TimerTickMS");
		}
	}

	public void ResumeTimer()//with resume
	{
		// Guard stops a second repeating tick from being added.
		if (!isRunning) {
			InvokeRepeating ("TimerTickMS", Interval / 60, Interval / 60);
			isRunning = true;
		}
	}

}
