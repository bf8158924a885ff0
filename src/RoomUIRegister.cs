/*
 * Registers this object's UILabel or UIProgressBar with RoomUIManager during Awake. The label
 * selector wins, so a progress bar registers only when the label choice is None.
 */
using UnityEngine;

public class RoomUIRegister : MonoBehaviour
{

		public RoomUIManager.UILabels uiLabelName;
		public RoomUIManager.UIProgressBars uiProgressBarName;


		void Awake ()
		{
				if (uiLabelName != RoomUIManager.UILabels.None)
	 {
						UILabel uiLabel = GetComponent<UILabel> ();
						RoomUIManager.SetUILabel (uiLabelName, uiLabel);
				} else if (uiProgressBarName != RoomUIManager.UIProgressBars.None) {
						UIProgressBar uiProgressBar = GetComponent<UIProgressBar> ();
						RoomUIManager.SetUIProgressBar (uiProgressBarName, uiProgressBar);
				}

		}


}
