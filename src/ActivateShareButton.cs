/*
 * On enable, disables the Twitter share button and greys its companion sprites once save data
 * records a Twitter share, and hides the FB button outright.
 */
using UnityEngine;
using UICommon;

public class ActivateShareButton : MonoBehaviour {

	public GameObject[] otherItems;

	public ShareType Share;

	public enum ShareType
	{
		FB,
		Twetter,
		None
	}

	void OnEnable()
	{
		Init ();
	}

	public void Init ()
	{
		if (Share == ShareType.Twetter && 
		    SaveDataManager.CommonData.GetShareTwetter())
		{
			GetComponent<UIButton>().isEnabled = false;
			foreach (var item in otherItems)
			{
				item.gameObject.GetComponent<UISprite>().color = Color.gray;
			}
		}
		// The FB type hides this button on every enable, whatever the save data holds.
		if (Share == ShareType.FB)
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
}
