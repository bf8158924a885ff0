/*
 * Scales a UI2DSprite to fit inside a target box while keeping its aspect ratio; the S, M and L
 * subclasses set the box to 140, 180 or 390 square.
 */
using UnityEngine;
using UICommon;

public abstract class UIResizeImage : MonoBehaviour {

	/// <summary>
	/// Shared by all subclasses, so the last SetImageSize call decides the box for every caller.
	/// </summary>
	public static int height = 0;
	public static int width = 0;

	public static void GetResizeImageSize(UI2DSprite uiSprite)
	{
		double widthRatio = (double)width / (double)uiSprite.width;
		double heightRatio = (double)height / (double)uiSprite.height;

		// The smaller ratio keeps both sides inside the box; for example, a 280x140 sprite in a
		// 140x140 box gets 0.5 and becomes 140x70.
		double ratio = widthRatio < heightRatio ? widthRatio : heightRatio;

		int resizeHeight = System.Convert.ToInt32(uiSprite.height * ratio);
		int resizeWidth = System.Convert.ToInt32(uiSprite.width * ratio);
		
		uiSprite.height = resizeHeight;
		uiSprite.width = resizeWidth;
	}
}

public class UIResizeImageS : UIResizeImage
{
	public static void SetImageSize(){
		height = 140;
		width = 140;
	}
}

public class UIResizeImageM : UIResizeImage
{
	public static void SetImageSize(){
		height = 180;
		width = 180;
	}
}

public class UIResizeImageL : UIResizeImage
{
	public static void SetImageSize(){
		height = 390;
		width = 390;
	}
}
