/*
 * Stores, per save key, a list of collected ids: each change loads the saved array, edits a List
 * copy and writes the whole array back, so nothing is cached between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using static SaveDataManager.SaveKeys;

namespace SaveDataManager
{
    /// <summary>
    /// 図鑑の収集データ。キー (CollectedSon など、New~ は未確認の新規分) ごとに id の配列を保存する。
    /// </summary>
    public static class CollectedData
    {
        public static int[] GetCollectedData(eKey key) { return GetInts(key); }

        /// <summary>
        /// 新しい id なら追加して true、既にあれば何もせず false。
        /// </summary>
        public static bool AddCollectedState(int id, eKey key)
        {
            List<int> ids = new List<int>(GetCollectedData(key));
            // A duplicate returns before any write, so each id is kept at most once per key.
            if (ids.Contains(id))
            {
                return false;
            }
            ids.Add(id);
            SetArray(key, ids);
            return true;
        }

        public static void RemoveCollectedState(int id, eKey key)
        {
            List<int> ids = new List<int>(GetCollectedData(key));
            ids.Remove(id);
            SetArray(key, ids);
        }
    }
}
