// Stand-in for Prime31 TwitterManager (social plug-in): the events the game subscribes to; nothing raises them here.
using System;

namespace Prime31
{
    public static class TwitterManager
    {
        public static event Action<bool> tweetSheetCompletedEvent;
        public static event Action<object> requestDidFinishEvent;
        public static event Action<string> requestDidFailEvent;
    }
}
