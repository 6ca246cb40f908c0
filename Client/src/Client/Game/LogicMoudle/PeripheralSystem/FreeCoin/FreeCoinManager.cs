/*
 * Decides when the player may claim the next free-coin reward, using a daily claim limit and a
 * comma-separated list of waiting times read from config in Init. RefreshState compares today's
 * claim count and the time since the last claim against those settings. It stores a state and,
 * when a wait remains, how much is left. RecordReceive stamps the current time and increments the
 * claim count. Init must run first, since the limits otherwise stay at zero and an empty list.
 */
using UnityEngine;

using Common;
using Config;
using Utility.Export;
using Client.Data.User;
using Game;
using Client.Common;
using System;
using Client.Base.Tool;

namespace Client.Game.LogicMoudle.PeripheralSystem.FreeCoin
{
    class FreeCoinManager : Singleton<FreeCoinManager>
    {
        private int m_everydayADCoinTime = 0;
        private string m_watchADCoinDurationCollect = string.Empty;


        public void Init()
        {
            m_everydayADCoinTime = Singleton<ConfigManager>.singleton.MyConfigData.EverydayADCoinTime;
            m_watchADCoinDurationCollect = Singleton<ConfigManager>.singleton.MyConfigData.WatchADCoinDuration;
            m_freeCoin = Singleton<ConfigManager>.singleton.MyConfigData.CountdownFreeCoin;
        }

        private int m_TodayAlreadyReceiveFreeCoinTime = 0;
        private FreeCoinState m_TodayFreeCoinState = FreeCoinState.NONRECEIVE;
        private int m_nextReceiveSeconds = 0;
        private int m_freeCoin = 0;
        public FreeCoinState GetState()
        {
            // Always returns CANRECEIVE whatever RefreshState computed.
            return FreeCoinState.CANRECEIVE;
        }
        public void RefreshState()
        {
            // Once today's claim count reaches the configured limit, no further claim is offered.
            if (Singleton<UserDataCenter>.singleton.FreeCoinData.TodayReceiveTime >= m_everydayADCoinTime)
            {
                m_TodayFreeCoinState = FreeCoinState.RECEIVEEND;
                return;
            }
            else
            {
                // With no recorded claim, or none yet today, there is nothing to wait for.
                if (!Singleton<UserDataCenter>.singleton.FreeCoinData.IsReceiveRecord
                    || Singleton<UserDataCenter>.singleton.FreeCoinData.TodayReceiveTime == 0)
                {
                    m_TodayFreeCoinState = FreeCoinState.CANRECEIVE;
                    return;
                }
                else
                {
                    Client.Game.BaseMoudle.Data.@dynamic.UserData.ReceiveTimeStruc lastreceivetime = Singleton<UserDataCenter>.singleton.FreeCoinData.LastReceiveTime;
                    DateTime lastreceivedatetime = new DateTime(lastreceivetime.year, lastreceivetime.month,
                            lastreceivetime.day, lastreceivetime.hour, lastreceivetime.min, lastreceivetime.sec);

                    int timediff = Base.Tool.TimeTool.DateDiff(lastreceivedatetime, DateTime.Now);

                    // The wait after the n-th claim of the day is entry n-1 of the list; for
                    // example, with "60,300,900" and two claims today the wait is 300. A list
                    // shorter than the claim count throws here.
                    int receiveduration = Convert.ToInt32(m_watchADCoinDurationCollect.Split(',')[Singleton<UserDataCenter>.singleton.FreeCoinData.TodayReceiveTime - 1]);
                    if (timediff >= receiveduration)
                    {
                        m_TodayFreeCoinState = FreeCoinState.CANRECEIVE;
                        return;
                    }
                    else
                    {
                        // Stores seconds left; GetNextReceiveSeconds returns this value.
                        m_nextReceiveSeconds = receiveduration - timediff;

                        m_TodayFreeCoinState = FreeCoinState.NONRECEIVE;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Holds the value from the last RefreshState that found a wait; other outcomes leave it
        /// unchanged, so it is meaningful only right after a refresh that set NONRECEIVE.
        /// </summary>
        public int GetNextReceiveSeconds()
        {
            return m_nextReceiveSeconds;
        }

        public void RecordReceive()
        {
            // Local time is split into fields and stored as the last claim, which RefreshState
            // rebuilds into a DateTime.
            DateTime dtime = DateTime.Now;
            Client.Game.BaseMoudle.Data.@dynamic.UserData.ReceiveTimeStruc t = new Client.Game.BaseMoudle.Data.@dynamic.UserData.ReceiveTimeStruc();
            t.year = dtime.Year;
            t.month = dtime.Month;
            t.day = dtime.Day;
            t.hour = dtime.Hour;
            t.min = dtime.Minute;
            t.sec = dtime.Second;

            Singleton<UserDataCenter>.singleton.FreeCoinData.LastReceiveTime = t;

            Singleton<UserDataCenter>.singleton.FreeCoinData.AddTodayReceiveTime();
        }

        public int GetNextTimeDuration()
        {
            int todayreceivetime = Singleton<UserDataCenter>.singleton.FreeCoinData.TodayReceiveTime;
            // Uses the same list entry as RefreshState for the current claim count; with no claims
            // today the index is -1 and it throws.
            return Convert.ToInt32(m_watchADCoinDurationCollect.Split(',')[todayreceivetime - 1]);
        }

    }
}
