/*
 * Keeps shop and slot state in save data: owned item ids, the item set in each slot, the last
 * collection time per slot, and one-shot tutorial flags. Slot arrays are read padded with zeros to
 * ItemManager.itemNumbers, and every write replaces the whole stored array.
 */
using System.Collections.Generic;
using UnityEngine;
using static SaveDataManager.SaveKeys;

namespace SaveDataManager
{
    /// <summary>
    /// アイテムのデータ: 所持品 (買った順)、3 つのスロットに置いたアイテム、スロットごとの最終回収時刻、チュートリアル用フラグ。
    /// </summary>
    public static class ItemData
    {
        public static int[] GetOwnItems() { return GetInts(eKey.OwnItems); }

        /// <summary>
        /// Appends without a duplicate check, unlike CollectedData.AddCollectedState, so buying the
        /// same id twice stores it twice; the order is the order of calls.
        /// </summary>
        public static void AddOwnItem(int itemID)
        {
            List<int> items = new List<int>(GetOwnItems());
            items.Add(itemID);
            SetArray(eKey.OwnItems, items);
        }

        // スロット 3 つ分、空きは 0
        public static int[] GetSettingItems() { return GetInts(eKey.SettingItems, ItemManager.itemNumbers); }
        /// <summary>
        /// Writes the array as given; a shorter one reads back padded with 0 up to
        /// ItemManager.itemNumbers, and a longer one is not cut.
        /// </summary>
        public static void SetSettingItems(int[] items) { SetArray(eKey.SettingItems, items); }

        // スロット 3 つ分の Ticks
        public static long[] GetLastCollectItemTime() { return GetLongs(eKey.LastCollectItemTime, ItemManager.itemNumbers); }

        /// <summary>
        /// reset が true のスロットだけ時刻を ticks (省略時は現在時刻) にする。
        /// </summary>
        public static void SetLastCollectItemTime(bool[] reset, long? ticks = null)
        {
            long[] times = GetLastCollectItemTime();
            // reset must be no longer than the stored array (at least ItemManager.itemNumbers
            // entries), or times[i] goes out of range.
            for (int i = 0; i < reset.Length; i++)
            {
                if (reset[i])
                {
                    // Example: reset {true, false, true} with ticks 500 sets slots 0 and 2 to 500
                    // and keeps slot 1; with ticks null, each chosen slot reads DateTime.Now
                    // separately.
                    times[i] = ticks ?? System.DateTime.Now.Ticks;
                }
            }
            SetArray(eKey.LastCollectItemTime, times);
        }

        // チュートリアル用フラグ
        public static bool GetBuyableItemShowUp() { return GetFlag(eKey.BuyableItemShowUp); }
        public static void SetBuyableItemShowUp(bool flag) { SetFlag(eKey.BuyableItemShowUp, flag); }
        public static bool GetBuyableItemBudge() { return GetFlag(eKey.BuyableItemBudge); }
        public static bool GetBuyableItemShopList() { return GetFlag(eKey.BuyableShopList); }
        public static void SetBuyableItemShopList(bool flag) { SetFlag(eKey.BuyableShopList, flag); }
        public static bool GetBuyableItemShopItem() { return GetFlag(eKey.BuyableShopItem); }
        public static void SetBuyableItemShopItem(bool flag) { SetFlag(eKey.BuyableShopItem, flag); }
        public static bool GetSettableShopItem() { return GetFlag(eKey.SettableShopItem); }
        public static void SetSettableShopItem(bool flag) { SetFlag(eKey.SettableShopItem, flag); }
        public static bool GetCollectableItemExp() { return GetFlag(eKey.CollectableItemExp); }
        public static void SetCollectableItemExp(bool flag) { SetFlag(eKey.CollectableItemExp, flag); }
        public static bool GetCollectCompleteItemExp() { return GetFlag(eKey.CollectCompleteItemExp); }
        public static void SetCollectCompleteItemExp(bool flag) { SetFlag(eKey.CollectCompleteItemExp, flag); }
    }
}
