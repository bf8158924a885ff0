// Stand-in for Prime31 EtceteraAndroid (Android utilities plug-in): the review prompt calls are logged.
using UnityEngine;

public static class EtceteraAndroid
{
    public static void askForReviewSetButtonTitles(string remindMeLaterTitle, string dontAskAgainTitle, string rateItTitle)
    {
        Debug.Log("EtceteraAndroid.askForReviewSetButtonTitles " + remindMeLaterTitle + "/" + dontAskAgainTitle + "/" + rateItTitle);
    }

    /// <summary>
    /// Only logs; no prompt is shown, and launches and hours are not counted.
    /// </summary>
    public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
    {
        Debug.Log("EtceteraAndroid.askForReview " + launchesUntilPrompt + "," + hoursUntilFirstPrompt + "," + hoursBetweenPrompts + ": " + title + " / " + message);
    }
}
