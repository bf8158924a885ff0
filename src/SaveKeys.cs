/*
 * Shared read and write helpers over PlayerPrefs for every save class. Each eKey maps to the
 * string of its own name. Ints and flags are stored as PlayerPrefs ints, while tick times and
 * arrays are stored as strings and parsed back. The helpers are internal and are reached
 * unqualified through using static.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SaveDataManager
{
    /// <summary>
    /// セーブデータのキー一覧。Key[(int)eKey] が PlayerPrefs のキー名 (列挙子の名前そのまま)。
    /// 値の形式: 数値は Int、フラグは 0/1、時刻は Ticks の文字列、配列はカンマ区切りの文字列。
    /// </summary>
    public static class SaveKeys
    {
        /// <summary>
        /// The stored key is the member's name, so renaming a member orphans its saved value, while
        /// reordering or inserting members changes no stored key.
        /// </summary>
        public enum eKey
        {
            // CharacterData
            CurrentStateID,
            CurrentExps,
            CurrentCoins,
            CreativityLevel,
            PhysicalLevel,
            PoliticLevel,
            SmartLevel,
            SocialLevel,
            ClearedCount,
            FirstLvUpCompleted,
            FirstFriendVisited,
            FriendGameUnlocked,
            // CollectedData
            CollectedSon,
            CollectedJob,
            CollectedFriend,
            CollectedRubbish,
            NewCollectedSon,
            NewCollectedJob,
            NewCollectedFriend,
            NewCollectedRubbish,
            // CommonData
            BonusCoins,
            ComingFriend,
            CurrentLife,
            LastLifeTime,
            LastExitTime,
            SoundMute,
            ActiveShareTwetter,
            ActiveShareFB,
            TutorialFinished,
            // ItemData
            OwnItems,
            SettingItems,
            LastCollectItemTime,
            BuyableItemShowUp,
            BuyableItemBudge,
            BuyableShopList,
            BuyableShopItem,
            SetBuyShopItem,
            SettableShopItem,
            CollectableItemExp,
            CollectCompleteItemExp,
            // RubbishData
            GeneratedRubbishes,
            LastGenerateRubbishTime,
            CollectableRubbish,
            // SkitData
            OpeningSkit,
            TutorialSkit,

            Max
        }

        /// <summary>
        /// Enum.GetNames lists names by ascending value; since the values run 0, 1, 2… with no
        /// explicit numbers, index (int)key gives that member's own name.
        /// </summary>
        public static readonly string[] Key = Enum.GetNames(typeof(eKey));

        #region 読み書きの共通処理
        internal static int GetInt(eKey key, int defaultValue = 0)
        {
            return PlayerPrefs.HasKey(Key[(int)key]) ? PlayerPrefs.GetInt(Key[(int)key]) : defaultValue;
        }

        internal static void SetInt(eKey key, int value)
        {
            PlayerPrefs.SetInt(Key[(int)key], value);
        }

        internal static bool GetFlag(eKey key)
        {
            // Only a stored 1 reads true; 0, a missing key or any other number reads false.
            return GetInt(key) == 1;
        }

        internal static void SetFlag(eKey key, bool flag)
        {
            SetInt(key, flag ? 1 : 0);
        }

        // 保存されていなければ 0
        internal static long GetTicks(eKey key)
        {
            // long.Parse throws if the stored string is not a plain integer.
            return PlayerPrefs.HasKey(Key[(int)key]) ? long.Parse(PlayerPrefs.GetString(Key[(int)key])) : 0;
        }

        // ticks が null なら現在時刻
        internal static void SetTicks(eKey key, long? ticks)
        {
            PlayerPrefs.SetString(Key[(int)key], (ticks ?? DateTime.Now.Ticks).ToString());
        }

        // 保存された配列。minLength に満たなければ 0 で埋めて返す
        internal static long[] GetLongs(eKey key, int minLength = 0)
        {
            string text = PlayerPrefs.HasKey(Key[(int)key]) ? PlayerPrefs.GetString(Key[(int)key]) : "";
            // The empty string is handled first because splitting "" yields one empty element,
            // which long.Parse would reject.
            long[] values = text == "" ? new long[0] : Array.ConvertAll(text.Split(','), long.Parse);
            if (values.Length < minLength)
            {
                // Array.Resize pads with zeros and never shortens: "5" with minLength 3 gives {5,
                // 0, 0}, while "1,2,3,4" stays four entries long.
                Array.Resize(ref values, minLength);
            }
            return values;
        }

        internal static int[] GetInts(eKey key, int minLength = 0)
        {
            return Array.ConvertAll(GetLongs(key, minLength), v => (int)v);
        }

        internal static void SetArray<T>(eKey key, IEnumerable<T> values)
        {
            // Joins each value's ToString with commas, so {3, 0, 5} becomes "3,0,5"; an empty list
            // saves "", which GetLongs reads back as an empty array.
            PlayerPrefs.SetString(Key[(int)key], string.Join(",", values));
        }
        #endregion
    }
}
