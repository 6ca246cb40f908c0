/*
 * Keeps the free-coin claim history in PlayerPrefs: the local time of the last claim as six
 * separate int keys with a flag saying they were written, plus a claim counter keyed by day. The
 * free-coin manager records a claim by setting LastReceiveTime and then calling
 * AddTodayReceiveTime. It reads IsReceiveRecord, LastReceiveTime and TodayReceiveTime to decide
 * whether the next claim is open. ReceiveTimeStruc only carries the six time parts between them.
 */
using System;
using UnityEngine;

using Common;
using Client.Game.LogicMoudle.PeripheralSystem.FreeCoin;



namespace Client.Game.BaseMoudle.Data.@dynamic.UserData
{
    class UserFreeCoinData : Singleton<UserFreeCoinData>
    {
        /// <summary>
        /// Last claim time is split over six int keys; m_recordKey marks that they hold data.
        /// </summary>
        private string m_recordKey= "freecoinisrecord";
        private string m_recordYearKey = "freecoinrecordyear";
        private string m_recordMonthKey = "freecoinrecordmonth";
        private string m_recordDayKey = "freecoinrecordday";
        private string m_recordHourKey = "freecoinrecordhour";
        private string m_recordMinKey = "freecoinrecordmin";
        private string m_recordSecKey = "freecoinrecordsec";

        private string m_todayReceiveTimeKeyHead = "todayreceivetime";
        public bool IsReceiveRecord
        {
            get 
            {
                // A missing flag reads as 0, meaning no claim yet; any non-zero value counts as
                // recorded.
                if (PlayerPrefs.GetInt(m_recordKey,0)==0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public ReceiveTimeStruc LastReceiveTime
        {
            set 
            {
                int year = value.year;
                int month = value.month;
                int day = value.day;
                int hour = value.hour;
                int min = value.min;
                int sec = value.sec;
                // Values are stored as given with no range check; the manager later builds a
                // DateTime from them.
                PlayerPrefs.SetInt(m_recordYearKey, year);
                PlayerPrefs.SetInt(m_recordMonthKey, month);
                PlayerPrefs.SetInt(m_recordDayKey, day);
                PlayerPrefs.SetInt(m_recordHourKey, hour);
                PlayerPrefs.SetInt(m_recordMinKey, min);
                PlayerPrefs.SetInt(m_recordSecKey, sec);

                // The flag is set after all six parts are written, and once set it is never
                // cleared here.
                if (!IsReceiveRecord)
                {
                    PlayerPrefs.SetInt(m_recordKey, 1);
                }

            }
            get
            {
                if (!IsReceiveRecord)
                {
                    // Null until the first claim has been recorded.
                    return null;
                }

                // Each read builds a new object, so changing the returned fields does not update
                // storage.
                ReceiveTimeStruc recordTime = new ReceiveTimeStruc();
                // The 0 defaults apply only if a part key is missing while the flag is set.
                int year =PlayerPrefs.GetInt(m_recordYearKey, 0);
                int month = PlayerPrefs.GetInt(m_recordMonthKey, 0);
                int day = PlayerPrefs.GetInt(m_recordDayKey, 0);
                int hour = PlayerPrefs.GetInt(m_recordHourKey, 0);
                int min = PlayerPrefs.GetInt(m_recordMinKey, 0);
                int sec = PlayerPrefs.GetInt(m_recordSecKey, 0);
                recordTime.year = year;
                recordTime.month = month;
                recordTime.day = day;
                recordTime.hour = hour;
                recordTime.min = min;
                recordTime.sec = sec;
                return recordTime;
            }
        }


        public int TodayReceiveTime
        {
            get 
            {
                // Key ends in the padded local date, so for example 2021-1-11 gives
                // "todayreceivetime20210111" and 2021-11-1 gives "todayreceivetime20211101".
                return PlayerPrefs.GetInt(m_todayReceiveTimeKeyHead + DateTime.Now.ToString("yyyyMMdd"), 0);
            }
        }

        /// <summary>
        /// Each day uses a new key, so counts reset daily and old keys are never removed.
        /// </summary>
        public void AddTodayReceiveTime()
        {
            // Reading, incrementing and writing under the same dated key turns, for example, 2
            // claims today into 3.
            int todayreceivetime= PlayerPrefs.GetInt(m_todayReceiveTimeKeyHead + DateTime.Now.ToString("yyyyMMdd"), 0);
            todayreceivetime++;
            PlayerPrefs.SetInt(m_todayReceiveTimeKeyHead + DateTime.Now.ToString("yyyyMMdd"), todayreceivetime);
        }
    }

    /// <summary>
    /// Reference type, so LastReceiveTime can hand back null. Its fields hold the local calendar
    /// and clock parts as RecordReceive fills them.
    /// </summary>
    class ReceiveTimeStruc
    {
        public int year;
        public int month;
        public int day;
        public int hour;
        public int min;
        public int sec;
    }
}
