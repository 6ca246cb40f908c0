/*
 * Holds the chosen store commodity id in static state and decides a random win for it. IsWinAI
 * returns false while the id is "0", otherwise looks up the commodity's Winprobability, treats
 * values above 99 as a sure win and below 1 as a sure loss, and rolls for anything between.
 * prizeDrawResult returns Success in every case.
 */
using System;
using UnityEngine;
using Client.Data;
using Game;

namespace Client.UI
{
    class DlgStorePrizeDrawData
    {
        public static bool IsWinAI()
        {
            // "0" is the initial id, so IsWinAI returns false until CommodityID has been set.
            if (m_commodityID == "0")
                return false;
            DataStore store = DataStoreManager.Instance.GetDataById(m_commodityID);
            int rate = store.Winprobability;
            if (rate > 99)
                return true;
            if (rate < 1)
                return false;
            // The int overload excludes 101, so roll is 1..100; a rate of 30 wins on 30 of those
            // 100 values.
            int roll = UnityEngine.Random.Range(1, 101);
            if (roll > rate)
            {
                return false;
            }
            return true;
        }
        public static PrizeDrawResult prizeDrawResult()
        {
            return PrizeDrawResult.Success;
        }

        private static string m_commodityID = "0";

        public static string CommodityID
        {
            set
            {
                m_commodityID = value;
            }
            get
            {
                return m_commodityID;
            }
        }
        public static void GiveOutCommodity()
        {
        }
    }
}
