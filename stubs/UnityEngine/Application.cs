// Stand-in for UnityEngine.Application (Unity engine): platform, language, data path, frame rate, scene loading and Quit.
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { Android }
    public enum SystemLanguage { English, Japanese, Unknown }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage
        {
            get
            {
                string code = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                return code == "ja" ? SystemLanguage.Japanese : code == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }
        /// <summary>save/ under the working folder (made on first use).</summary>
        public static string persistentDataPath { get { return Directory.CreateDirectory(Path.Combine(Directory.GetCurrentDirectory(), "save")).FullName; } }
        public static int targetFrameRate { get; set; } = -1;

        public static string loadedLevelName { get { return Player.sceneName; } }
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadLevel(string name) { Player.pendingLoad = name; }
        public static void LoadLevel(int index) { LoadLevel(Player.SceneName(index)); }
        public static void LoadLevelAsync(string name) { LoadLevel(name); }

        public static void Quit() { Player.Quit = true; PlayerPrefs.Save(); }
    }
}
