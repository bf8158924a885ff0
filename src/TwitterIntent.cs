/*
 * Opens an Android share chooser for plain text built through Unity's Java bridge, with the intent
 * restricted to the package passed in by Send. The static fields fetch the current Unity activity
 * when the class is first used.
 */
using UnityEngine;

public class TwitterIntent
{
	static AndroidJavaObject unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	static AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

	// for twitter
	private static void intent_message(string package_name, string text, string url, string path) {
			AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
			intent.Call<AndroidJavaObject>("setPackage", package_name);
			intent.Call<AndroidJavaObject>("setType", "text/plain");
			// Text and url are joined with a tab, so "Hi" and "u" become "Hi\tu".
			intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", text + "\t" + url);
			currentActivity.Call("startActivity",
			                     intent.CallStatic<AndroidJavaObject>("createChooser", intent, "Select application"));
			// Releases the Java intent reference once the chooser has been started.
			intent.Dispose();
	}

	public static void Send(string text, string url, string path) {
			intent_message("com.twitter.android", text, url, path);
	}
}
