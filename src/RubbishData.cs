/*
 * Saved state for room rubbish: the id in each of at least 20 spawn slots, with 0 meaning empty,
 * plus the last spawn time and a tutorial flag, all read and written through SaveKeys.
 */
using System;
using UnityEngine;
using static SaveDataManager.SaveKeys;

namespace SaveDataManager
{
    /// <summary>
    /// 部屋のゴミ: 出現地点ごとのゴミ id (0 は空き)、最後にゴミを出した時刻、チュートリアル用フラグ。
    /// </summary>
    public static class RubbishData
    {
        // 出現地点 20 か所分
        public static int[] GetGeneratedRubbishes() { return GetInts(eKey.GeneratedRubbishes, 20); }
        public static void SetGeneratedRubbishes(int[] rubbishIDs) { SetArray(eKey.GeneratedRubbishes, rubbishIDs); }

        public static int GetCurrentRubbishesCount()
        {
            // Counts the non-zero slots; for example {4, 0, 7, 0, …} gives 2, and a never-saved
            // array gives 0.
            return Array.FindAll(GetGeneratedRubbishes(), id => id != 0).Length;
        }

        // Ticks、未保存なら 0。-1 を保存すると次の生成で満杯まで出る
        public static long GetLastGenerateRubbishTime() { return GetTicks(eKey.LastGenerateRubbishTime); }
        public static void SetLastGenerateRubbishTime(long? ticks = null) { SetTicks(eKey.LastGenerateRubbishTime, ticks); }

        /// <summary>
        /// ゴミのオブジェクト (またはプレハブ) に保存データ上の地点番号を教える。
        /// </summary>
        public static void SetRubbishIndex(GameObject rubbish, int index)
        {
            // The object must carry a Rubbish component; otherwise GetComponent returns null and
            // the assignment throws.
            rubbish.GetComponent<Rubbish>().rubbishIndex = index;
        }

        public static bool GetCollectableRubbishShowUp() { return GetFlag(eKey.CollectableRubbish); }
        public static void SetCollectableRubbishShowUp(bool flag) { SetFlag(eKey.CollectableRubbish, flag); }
    }
}
