using UnityEngine;

/// <summary>
/// The level's clock: counts the time used and the time left, gives the medals, and calls TimesUp
/// when the time runs out.
/// </summary>
public class Timer : GameElements
{
	[Header("Seconds Allowed for Each Level")]
	public float[] levelTimes;

	[Header("Clock Runs While True")]
	public bool isComplete;

	public float TimeConsumeInLevel;
	public float timeLeft;
	public int currentMedals;

	void Start ()
	{
		AgainTimer();
	}

	void Update ()
	{
		if(isComplete && !game.model.general.isGameOver)
		{
			// Time.deltaTime is 0 while the time scale is 0, so the clock stands still then.
			TimeConsumeInLevel += Time.deltaTime;
			timeLeft -= Time.deltaTime;
			float levelTime = levelTimes[game.model.general.selected_level];
			if(TimeConsumeInLevel <= levelTime/3)
			{
				currentMedals = 3;
			}
			else if(TimeConsumeInLevel <= levelTime*2/3)
			{
				currentMedals = 2;
			}
			else
			{
				currentMedals = 1;
			}
			if(timeLeft <= 0)
			{
				timeLeft = 0;
				isComplete = false;
				game.controller.general.TimesUp();
			}
		}
	}

	/// <summary>
	/// Gives the level's whole time again and runs the clock; the time already used still counts
	/// for the medals.
	/// </summary>
	public void AgainTimer()
	{
		timeLeft = levelTimes[game.model.general.selected_level];
		isComplete = true;
	}
}
