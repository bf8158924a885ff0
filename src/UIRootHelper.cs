using UnityEngine;

/// <summary>
/// just a hacky way to address #104.
/// </summary>
[RequireComponent(typeof(UIRoot))]
public class UIRootHelper : MonoBehaviour
{
	UIRoot uiRoot;
	public int manualWidth;
	public float maxAcceptAspectRatio = 1.67f;

	void Awake()
	{
		uiRoot = GetComponent<UIRoot>();
	}
	// Use this for initialization
	void Start ()
	{
		UpdateHeight();
	}

		/// <summary>
		/// make the UIRoot maintain proper horizonal ratio.
		/// </summary>
		void UpdateHeight()
	{
		var aspectRation = (float)Screen.height / (float)Screen.width;

		// Below this ratio manualHeight is left as set.
		if ( aspectRation > maxAcceptAspectRatio ) {
			// For example, manualWidth 640 on a 1080x2340 screen gives 640*2.1667, which truncates
			// to 1386.
			var newHeight = (int)( manualWidth * aspectRation );
			if ( uiRoot.manualHeight != newHeight ) {
				uiRoot.manualHeight = newHeight;
			}
		}
	}
}
