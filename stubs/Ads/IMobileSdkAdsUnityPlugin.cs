// Stand-in for IMobileSdkAdsUnityPlugin (i-mobile ads plug-in): logs every call; show gives each view a new id.
using UnityEngine;

public class IMobileSdkAdsUnityPlugin
{
    public enum AdType { ICON }

    static int lastViewId;

    public static void registerFullScreen(string publisherId, string mediaId, string spotId) { Debug.Log("i-mobile registerFullScreen " + publisherId + "/" + mediaId + "/" + spotId); }
    public static void registerInline(string publisherId, string mediaId, string spotId) { Debug.Log("i-mobile registerInline " + publisherId + "/" + mediaId + "/" + spotId); }
    public static void start(string spotId) { Debug.Log("i-mobile start " + spotId); }
    public static void show(string spotId) { Debug.Log("i-mobile show " + spotId); }

    /// <summary>
    /// View ids come from a static counter starting at 1, and nothing is displayed; setVisibility
    /// only logs.
    /// </summary>
    public static int show(string spotId, AdType adType, int left, int top, IMobileIconParams iconParams)
    {
        lastViewId++;
        Debug.Log("i-mobile show " + spotId + " " + adType + " at " + left + "," + top + " icons " + iconParams.iconNumber + " x " + iconParams.iconSize + " -> view " + lastViewId);
        return lastViewId;
    }

    public static void setVisibility(int adViewId, bool visible) { Debug.Log("i-mobile setVisibility " + adViewId + " " + visible); }
}

public class IMobileIconParams
{
    public int iconSize;
    public int iconViewLayoutWidth;
    public int iconNumber;
    public bool iconTitleEnable;
}
