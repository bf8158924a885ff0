/*
 * Reads and writes the sister's saved progress through the SaveKeys helpers brought in by the
 * static using, with one key per value. Getters give a default where the save holds nothing. The
 * Add methods read the stored value, combine it with the argument and write the result back, so
 * nothing is cached here and each call sees the previous call's write.
 */
using System;
using UnityEngine;
using static SaveDataManager.SaveKeys;

namespace SaveDataManager
{
    /// <summary>
    /// 妹の成長データ: ステート、経験値 (0 が Basic、1..5 がスキル)、コイン、スキルレベル、クリア回数。
    /// </summary>
    public static class CharacterData
    {
        // 初期ステートは 1
        public static int GetCurrentStateID() { return GetInt(eKey.CurrentStateID, 1); }
        public static void SetCurrentStateID(int stateID) { SetInt(eKey.CurrentStateID, stateID); }

        // 未保存なら空配列
        public static int[] GetCurrentExps() { return GetInts(eKey.CurrentExps); }
        public static void SetCurrentExps(int[] exps) { SetArray(eKey.CurrentExps, exps); }

        /// <summary>
        /// 要素ごとに加算する。渡された配列の方が長ければ保存配列を伸ばす。
        /// </summary>
        public static void AddExps(int[] exps)
        {
            int[] current = GetCurrentExps();
            // Array.Resize pads the new slots with zeros, so a longer input grows the save rather
            // than overflowing it. For example, stored [5, 0] plus [1, 2, 3] becomes [5, 0, 0],
            // then [6, 2, 3]. A shorter input such as [1] changes only the leading slots, giving
            // [6, 0]. A null input throws at exps.Length.
            if (current.Length < exps.Length)
            {
                Array.Resize(ref current, exps.Length);
            }
            for (int i = 0; i < exps.Length; i++)
            {
                current[i] += exps[i];
            }
            // The sums reach the save only through this write.
            SetCurrentExps(current);
        }

        public static int GetCurrentCoins() { return GetInt(eKey.CurrentCoins); }
        /// <summary>
        /// A negative amount subtracts. The sum is written as it is, without clamping.
        /// </summary>
        public static void AddCoins(int coins) { SetInt(eKey.CurrentCoins, GetCurrentCoins() + coins); }

        // スキルレベルの初期値は 1
        public static int GetCreativityLevel() { return GetInt(eKey.CreativityLevel, 1); }
        public static void SetCreativityLevel(int level) { SetInt(eKey.CreativityLevel, level); }
        public static int GetPhysicalLevel() { return GetInt(eKey.PhysicalLevel, 1); }
        public static void SetPhysicalLevel(int level) { SetInt(eKey.PhysicalLevel, level); }
        public static int GetPoliticLevel() { return GetInt(eKey.PoliticLevel, 1); }
        public static void SetPoliticLevel(int level) { SetInt(eKey.PoliticLevel, level); }
        public static int GetSmartLevel() { return GetInt(eKey.SmartLevel, 1); }
        public static void SetSmartLevel(int level) { SetInt(eKey.SmartLevel, level); }
        public static int GetSocialLevel() { return GetInt(eKey.SocialLevel, 1); }
        public static void SetSocialLevel(int level) { SetInt(eKey.SocialLevel, level); }

        public static int GetClearedCount() { return GetInt(eKey.ClearedCount); }
        public static void AddClearedCount() { SetInt(eKey.ClearedCount, GetClearedCount() + 1); }

        // チュートリアル用フラグ
        public static bool GetFirstLvUpCompleted() { return GetFlag(eKey.FirstLvUpCompleted); }
        public static void SetFirstLvUpCompleted(bool flag) { SetFlag(eKey.FirstLvUpCompleted, flag); }
        public static bool GetFirstFriendVisited() { return GetFlag(eKey.FirstFriendVisited); }
        public static void SetFirstFriendVisited(bool flag) { SetFlag(eKey.FirstFriendVisited, flag); }
        public static bool GetFriendGameUnlocked() { return GetFlag(eKey.FriendGameUnlocked); }
        public static void SetFriendGameUnlocked(bool flag) { SetFlag(eKey.FriendGameUnlocked, flag); }
    }
}
