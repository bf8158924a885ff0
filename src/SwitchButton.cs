/*
 * When slid, plays the switch animation opposite to isOn, but only once Awake has run; isOn itself
 * is not changed here.
 */
using UnityEngine;

public class SwitchButton : MonoBehaviour {

	public UISprite sprite;
	public UILabel label;
	public string text_On;
	public string text_Off;
	public string text_Desable;

	public bool isOn;
	public string spriteName_On;
	public string spriteName_Off;

	private bool initialized;

	public Animator animator;

	void Awake()
	{
		initialized = true;
	}

	public void OnSlide()
	{
		Debug.Log ("Switch is " + isOn);
		if(initialized)
		{
			if(isOn)
			{
				animator.Play("SwitchOff");
			}
			else
			{
				animator.Play("SwitchOn");
			}
		}
	}
}
