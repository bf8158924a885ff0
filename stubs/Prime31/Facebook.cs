// Stand-in for Prime31 Facebook, FacebookCombo and FacebookManager (social plug-in): logs; postImage answers "no error" in the next frame.
using System;
using System.Collections;
using UnityEngine;

namespace Prime31
{
    public static class FacebookCombo
    {
        public static void init() { Debug.Log("FacebookCombo.init"); }
    }

    public static class FacebookManager
    {
        /// <summary>
        /// Never raised in this stub.
        /// </summary>
        public static event Action<bool> facebookComposerCompletedEvent;
    }

    public class Facebook : MonoBehaviour
    {
        static Facebook _instance;

        public static Facebook instance
        {
            get
            {
                if (_instance == null) _instance = new GameObject("Facebook").AddComponent<Facebook>();
                return _instance;
            }
        }

        public void postImage(byte[] image, string message, Action<string, object> completionHandler)
        {
            Debug.Log("Facebook.postImage " + image.Length + " bytes: " + message);
            StartCoroutine(Answer(completionHandler));
        }

        IEnumerator Answer(Action<string, object> completionHandler)
        {
            yield return null;
            // Always reports success with a null error one frame later, though nothing is posted.
            completionHandler(null, "posted");
        }
    }
}
