/*
 * Typed accessors for game-wide settings and state, each a one-line call into the SaveKeys
 * helpers: counts and ids go through GetInt/SetInt, switches through GetFlag/SetFlag, and times
 * through the tick-string helpers. A key that was never saved reads as 0 or false, so callers
 * cannot tell it apart from a stored 0.
 */
using UnityEngine;
using static SaveDataManager.SaveKeys;

namespace SaveDataManager
{
    /// <summary>
    /// 全体の設定と状態: ボーナスコイン、来訪予定の友達、ライフと回復時刻、シェア済み、ミュート、チュートリアル完了。
    /// </summary>
    public static class CommonData
    {
        public static int GetBonusCoins() { return GetInt(eKey.BonusCoins); }
        public static void SetBonusCoins(int coins) { SetInt(eKey.BonusCoins, coins); }

        // 0 なら誰も来ていない
        public static int GetComingFriend() { return GetInt(eKey.ComingFriend); }
        public static void SetComingFriend(int friendID) { SetInt(eKey.ComingFriend, friendID); }

        /// <summary>
        /// Reads 0 until SetCurrentLife has been called once.
        /// </summary>
        public static int GetCurrentLife() { return GetInt(eKey.CurrentLife); }
        public static void SetCurrentLife(int life) { SetInt(eKey.CurrentLife, life); }

        // 時刻は DateTime.Ticks、未保存なら 0
        public static long GetLastLifeTime() { return GetTicks(eKey.LastLifeTime); }
        /// <summary>
        /// Passes null, so SetTicks stores DateTime.Now.Ticks; a chosen time cannot be stored here,
        /// unlike RubbishData.SetLastGenerateRubbishTime.
        /// </summary>
        public static void SetLastLifeTime() { SetTicks(eKey.LastLifeTime, null); }
        public static void SetLastExitTime() { SetTicks(eKey.LastExitTime, null); }

        public static bool GetShareFB() { return GetFlag(eKey.ActiveShareFB); }
        public static void SetShareFB(bool flag) { SetFlag(eKey.ActiveShareFB, flag); }
        public static bool GetShareTwetter() { return GetFlag(eKey.ActiveShareTwetter); }
        public static void SetShareTwetter(bool flag) { SetFlag(eKey.ActiveShareTwetter, flag); }

        public static bool GetSoundMute() { return GetFlag(eKey.SoundMute); }
        public static void SetSoundMute(bool mute) { SetFlag(eKey.SoundMute, mute); }

        public static bool GetTutorialFinished() { return GetFlag(eKey.TutorialFinished); }
        public static void SetTutorialFinished(bool flag) { SetFlag(eKey.TutorialFinished, flag); }
    }
}
