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
	private int count;

    void OnEnable()
    {
		timerText.text = string.Empty;
		count = startValue;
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
		timerText.text = (count-- ).ToString();
		if (count < 0)
		{
			timerText.text = string.Empty;
			// OnTimerStop must have a subscriber, or this call throws. Enabling the timer again
			// counts from startValue.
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
