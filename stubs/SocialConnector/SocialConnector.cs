// Stand-in for SocialConnector (native share sheet plug-in): Share is logged.
using UnityEngine;

public static class SocialConnector
{
    public static void Share(string text, string url, string textureUrl) { Debug.Log("SocialConnector.Share " + text + " " + url + " " + textureUrl); }
}
