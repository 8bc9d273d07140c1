using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown shown once per enable, firing OnTimerStop after the last value.
/// </summary>
public class Timer : MonoBehaviour {

	public Text timerText;
	public int startValue = 3;
    public static Action OnTimerStop;

    void OnEnable()
    {
		timerText.text = string.Empty;
		InvokeRepeating("UpdateTimer", 0f, 1f);        
    }
	void OnDisable()
	{
		CancelInvoke("UpdateTimer");
	}
    void UpdateTimer()
    {
		// Post-decrement shows the value before it drops: with startValue 3 the display reads 3,
		// 2, 1, 0, then the stop fires.
		timerText.text = (startValue-- ).ToString();
		if (startValue < 0)
		{
			timerText.text = string.Empty;
			// OnTimerStop must have a subscriber, or this call throws. startValue is not restored,
			// so enabling the timer again counts from below zero.
			OnTimerStop();
			gameObject.SetActive(false);
			CancelInvoke("UpdateTimer");
		}
    }

	public void StopTimer()
	{
		CancelInvoke("UpdateTimer");
		gameObject.SetActive(false);
	}	
}
