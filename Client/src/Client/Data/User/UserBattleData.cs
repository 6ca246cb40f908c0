/*
 * Stores lifetime battle stats and a first-battle flag directly in PlayerPrefs with no caching;
 * stats never written read as 0.
 */
using System;
using System.Text;
using Common;
using UnityEngine;

using Game;
using norleTia.Platform;

namespace Client.Data.User
{
    class UserBattleData : Singleton<UserBattleData>
    {
        public bool isFristBattle
        {
            get
            {
                // An empty or absent value means no battle has been recorded yet.
                string firstFight = PlayerPrefs.GetString("FirstFight", "");
                if (("").Equals(firstFight))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // Assigning false records that the first battle happened; assigning true does nothing,
            // so the flag cannot be restored through this setter.
            set { if (!value) PlayerPrefs.SetString("FirstFight", "false"); }
        }

        public int totalKill
        {
            set { PlayerPrefs.SetInt("killtotal", value); }
            get { return PlayerPrefs.GetInt("killtotal"); }
        }

        public int maxKill
        {
            get { return PlayerPrefs.GetInt("MaxKill"); }
            set { PlayerPrefs.SetInt("MaxKill", value); }
        }

        public int topScore
        {
            get { return PlayerPrefs.GetInt("TopScore"); }
            set { PlayerPrefs.SetInt("TopScore", value); }
        }
    }
}
