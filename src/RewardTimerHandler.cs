/*
 * Counts down from 200000 seconds while the component is enabled, subtracting each frame's time
 * and writing days, hours, minutes and seconds as two-digit text.
 */
using Com.Peltaria.Rewards;
using UnityEngine;
using UnityEngine.UI;

public class RewardTimerHandler : MonoBehaviour
{
	private int totalSecondsInInt = 0;
	private bool shouldTimerRun = false;
	public Text days, hours, minutes, seconds;

	private int second, minute, hour, day;
	private double totalSeconds =  200000;

	private void OnEnable()
	{
		shouldTimerRun = true;		
	}

	private void OnDisable()
	{
		shouldTimerRun = false;
	}

	private void Update()
	{
		if(!shouldTimerRun)
			return;
		totalSeconds -= UnityEngine.Time.deltaTime;
		totalSecondsInInt = (int)totalSeconds;
		// The cast drops the fraction; 200000 seconds gives 20 seconds, 33 minutes, 7 hours and 2
		// days.
		second = totalSecondsInInt % 60;
        minute = ((totalSecondsInInt % 3600)) / 60;
        hour = (totalSecondsInInt % 86400) / 3600;
		day = ((totalSecondsInInt % 2592000)) / 86400;

		days.text = day.ToString("00");
		hours.text = hour.ToString("00");
		minutes.text = minute.ToString("00");
		seconds.text = second.ToString("00");

	}
}
