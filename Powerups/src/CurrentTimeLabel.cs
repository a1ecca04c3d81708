/*
 * Shows the managed current date and time in the attached label, rewriting the text only when the
 * whole second changes.
 */
using UnityEngine;
using System;

public class CurrentTimeLabel : UnityEngine.MonoBehaviour 
{
	public UILabel label;

	const int DATE_TIME_TICKS_PER_SECOND = 10000000; // Sec

	DateTime prevDateTime;
	
	void Awake()
	{
		label = this.GetComponent<UILabel>();
	}

	void Update()
	{
		DateTime currentDateTime = DateTimeManager.instance.Now;
		// Ticks are 100-nanosecond units, so 25,000,000 and 29,999,999 both give second 2, while
		// 30,000,000 gives 3 and triggers an update.
		if((prevDateTime.Ticks / DATE_TIME_TICKS_PER_SECOND) != (currentDateTime.Ticks / DATE_TIME_TICKS_PER_SECOND))
		{
			prevDateTime = currentDateTime;
			label.text = currentDateTime.ToString();
		}
	}
}
