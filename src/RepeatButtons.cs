/*
 * Repeats an action while the button is held: once on press, again after delay, then every
 * interval.
 */
using UnityEngine;

public class RepeatButtons : MonoBehaviour {

	bool mIsPressed = false;
	float mNextClick = 0f;
	public float delay = 1f;
	public float interval = 0.25f;
	
	void OnPress (bool isPressed)
	{
		mIsPressed = isPressed;
		// Uses unscaled real time; with delay 1 and interval 0.25, a hold starting at 0 acts at 0,
		// 1, 1.25 and 1.5 seconds.
		mNextClick = Time.realtimeSinceStartup + delay;
		if (isPressed)
		{
			PerformAction();
		}
	}
	
	void Update ()
	{
		if (mIsPressed && Time.realtimeSinceStartup >= mNextClick)
		{
			mNextClick = Time.realtimeSinceStartup + interval;
			PerformAction();
		}
	}
	
	void PerformAction () 
	{
		print("touch on button");
	}
	
}
