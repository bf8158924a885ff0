/*
 * One-way flags for skits that play once: the setters only ever write true, and each getter reads
 * false until then because an unsaved flag reads as 0.
 */
using UnityEngine;
using static SaveDataManager.SaveKeys;

namespace SaveDataManager
{
    /// <summary>
    /// 一度だけ流すスキット (オープニング、チュートリアル) の再生済みフラグ。
    /// </summary>
    public static class SkitData
    {
        public static bool GetOpeningSkitFinished() { return GetFlag(eKey.OpeningSkit); }
        public static void SetOpeningSkitFinished() { SetFlag(eKey.OpeningSkit, true); }
        public static bool GetTutorialSkitFinished() { return GetFlag(eKey.TutorialSkit); }
        public static void SetTutorialSkitFinished() { SetFlag(eKey.TutorialSkit, true); }
    }
}
