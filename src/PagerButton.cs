/*
 * Moves a note collection one item forward or back on click. It then centres the view on the new
 * current item if a centre-on-child component is enabled; otherwise it springs a clipped panel
 * toward this button.
 */
using UnityEngine;

public class PagerButton : MonoBehaviour {

	public GameObject centerOnChildObj;
	public GameObject uiPanelObj;

	private UIPanel mPanel;
	private UICenterOnChild mCenter;
	private UIButton mButton;

	public NoteCollectionUIManager uiMng;
	public dirSelection direction;

	public enum dirSelection
	{
		Next,
		Previous
	}
	
	// Use this for initialization
	void Start ()
	{
		mCenter = centerOnChildObj.GetComponent<UICenterOnChild> ();
		mPanel = uiPanelObj.GetComponent<UIPanel> ();
		// The components are cached in Start, so ButtonEnable and OnClick depend on Start having
		// run.
		mButton = GetComponent<UIButton> ();
	}

	public void ButtonEnable(bool active)
	{
		mButton.isEnabled = active;
	}

	void OnClick ()
	{
		if (direction == dirSelection.Next)
		{
			uiMng.NextItem ();
		}
		else if (direction == dirSelection.Previous)
		{
			uiMng.PreviousItem ();
		}

		if (mCenter != null)
		{
			if (mCenter.enabled)
			{
				// Relies on NextItem or PreviousItem having already updated currentIndex.
				mCenter.CenterOn (uiMng.items[uiMng.currentIndex]);
			}
		}
		else if (mPanel != null && mPanel.clipping != UIDrawCall.Clipping.None)
		{
			SpringPanel.Begin (mPanel.cachedGameObject, mPanel.cachedTransform.InverseTransformPoint (transform.position), 6f);
		}
	}
}
