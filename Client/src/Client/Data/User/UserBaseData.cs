/*
 * Keeps the player's profile in PlayerPrefs: nickname, tutorial and first-launch flags, coin
 * balance, and daily counters for rewarded ads. Every property reads and writes PlayerPrefs
 * directly and nothing is cached in the instance. Ad counters are keyed by the RewardVideoType
 * name plus a suffix. GetRemainADCount resets a type's count when its stored date is not today,
 * and MinusRemainADTime spends one. Revive ads have a daily budget of two and other types five.
 */
using Client.Common;
using Common;
using System;
using UnityEngine;
using Client.Game.BaseMoudle.Data.@dynamic.UserData;

namespace Client.Data.User
{
    class UserBaseData : Singleton<UserBaseData>
    {

        public string name
        {
            // Without a stored nickname, each read asks NameConfigMgr for a random name, and that
            // result is not saved here.
            get { return PlayerPrefs.HasKey("NickName") ? PlayerPrefs.GetString("NickName") : Singleton<NameConfigMgr>.singleton.GetRandomName(); }
            set { PlayerPrefs.SetString("NickName", value); }
        }
        public bool isTutorialFinish
        {
            get
            {
                // Any non-empty stored string counts as finished; the setter only ever writes
                // "true", so the flag cannot be cleared through this property.
                string istf = PlayerPrefs.GetString("isTutorialFinish", "");
                if (("").Equals(istf))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            set { if (value) PlayerPrefs.SetString("isTutorialFinish", "true"); }
        }
        public int coin//金币数
        {
            get
            {
                if (PlayerPrefs.GetInt("Coin") == 0) PlayerPrefs.SetInt("Coin", 0);
                return PlayerPrefs.GetInt("Coin");
            }
            set
            {
                PlayerPrefs.SetInt("Coin", value);
            }
        }

        private readonly int MaxRewardVideoTimes = 5;
        private readonly int MaxReviveAdTime = 2;
        public int GetRemainADCount(RewardVideoType type)
        {
            // Day boundaries follow the local clock, and the stored date string is compared for
            // equality only, so any change of date starts a fresh count.
            string today = System.DateTime.Now.ToString("yyyyMMdd");
            if (type == RewardVideoType.Revive)
            {
                Debug.Log("======type====="+type);
                // On the first call of a new day the revive count is reset to 2, and this call
                // returns 2.
                if (PlayerPrefs.GetString(type + "LastReviveDate") != today)
                {
                    Debug.Log("=======复活时间===="+PlayerPrefs.GetString(type + "LastReviveDate")+"||"+today);
                    PlayerPrefs.SetString(type + "LastReviveDate", today);
                    PlayerPrefs.SetInt(type + "ReviveADTimes", MaxReviveAdTime); //新的一天,广告次数刷新
                    return MaxReviveAdTime;
                }
                else
                {
                    Debug.Log("=======复活时间====" + PlayerPrefs.GetString(type + "LastReviveDate") + "||" + today);
                    Debug.Log("=======复活次数====" + PlayerPrefs.GetInt(type + "ReviveADTimes"));
                    return PlayerPrefs.GetInt(type + "ReviveADTimes");
                }
            }
            else
            {
                // Same daily reset for the other types, with their own date and count keys: the
                // first call on a new day stores 5 and returns 5.
                if (PlayerPrefs.GetString(type + "LastWatchDate") != today)
                {
                    PlayerPrefs.SetString(type + "LastWatchDate", today);
                    PlayerPrefs.SetInt(type + "RemainADTimes", MaxRewardVideoTimes); //新的一天,广告次数刷新
                    return MaxRewardVideoTimes;
                }
                else
                {
                    return PlayerPrefs.GetInt(type + "RemainADTimes");
                }
            }
        }

        /// <summary>
        /// The date is not checked here, so a call made before GetRemainADCount on a new day spends
        /// from yesterday's count, which the next GetRemainADCount then overwrites with the full
        /// budget.
        /// </summary>
        public void MinusRemainADTime(RewardVideoType type)
        {
            if (type == RewardVideoType.Revive)
            {
                // If no count was ever stored, start from the full daily budget before spending
                // one.
                if (!PlayerPrefs.HasKey(type + "ReviveADTimes"))
                {
                    PlayerPrefs.SetInt(type + "ReviveADTimes", MaxReviveAdTime);
                }
                int ReviveADTimes = PlayerPrefs.GetInt(type + "ReviveADTimes");
                if (ReviveADTimes > 0)
                {
                    PlayerPrefs.SetInt(type + "ReviveADTimes", ReviveADTimes - 1);
                }
                else
                {
                    // A revive count already at zero is put back to the full budget of 2 instead
                    // of staying at zero.
                    PlayerPrefs.SetInt(type + "ReviveADTimes", MaxReviveAdTime);
                }
            }
            else
            {
                if (!PlayerPrefs.HasKey(type + "RemainADTimes"))
                {
                    PlayerPrefs.SetInt(type + "RemainADTimes", MaxRewardVideoTimes);
                }
                int remainTime = PlayerPrefs.GetInt(type + "RemainADTimes");
                // Other types stop at zero rather than going negative.
                if (remainTime > 0)
                {
                    PlayerPrefs.SetInt(type + "RemainADTimes", remainTime - 1);
                }
            }
        }
        public long GetLastRewardVideoTime(RewardVideoType type)
        {
            string key = type + "LastRewardVideoTime";
            if (!PlayerPrefs.HasKey(key))
                PlayerPrefs.SetString(key, "0");
            // The time is kept as a decimal string because PlayerPrefs has no long type; an absent
            // key is first written as "0", so the first call returns 0.
            return Convert.ToInt64(PlayerPrefs.GetString(key));
        }

        public void SetLastRewardVideoTime(RewardVideoType type, long time)
        {
            string key = type + "LastRewardVideoTime";
            PlayerPrefs.SetString(key, "" + time);
        }

        /// <summary>
        /// Only the level-fight video has a cooldown: it is allowed once more than 600 seconds have
        /// passed since the stored time, so last 1000 and now 1601 gives true while now 1600 gives
        /// false. StoreUnlock is always allowed, and any other type never is.
        /// </summary>
        public bool CanShowRewardVieo(RewardVideoType type) {
            switch (type) {
                case RewardVideoType.LevelFight_RewardVideo:
                    long last = GetLastRewardVideoTime(type);

                    if (GetLocalTime() - last > 600) {  // 10分钟
                        return true;
                    }

                    return false;

                case RewardVideoType.StoreUnlock:
                    return true;
            }

            return false;
        }

        //判断是不是第一次进入游戏
        public bool IsFristEnterGame
        {
            get
            {
                // An empty or absent value means first launch; assigning true stores "true", which
                // makes later reads return false, and assigning false does nothing.
                string firstEnter = PlayerPrefs.GetString("isFristEnterGame", "");
                if (("").Equals(firstEnter))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set { if (value) PlayerPrefs.SetString("isFristEnterGame", "true"); }
        }
        public long GetLocalTime()
        {
            // Counts seconds since 1970-01-01 on the local clock rather than UTC, so the result is
            // offset from a Unix timestamp by the time zone; comparisons with stored values stay
            // consistent as long as both come from here.
            DateTime sTime1970 = new DateTime(1970, 1, 1);
            return (long)(DateTime.Now - sTime1970).TotalSeconds;
        }
    }
}
