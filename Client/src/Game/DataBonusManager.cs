/*
 * Keeps the bonus table as a flat list filled by deserialization and answers lookups on it. Each
 * by-field lookup scans the whole list from the start on every call. GetBasicBonus maps a score to
 * a row through ascending Max thresholds. GetRandomMultiple and GetRankName address rows by list
 * position, so the row order Deserialize produces decides their results. The static Instance is
 * created when the class is first used.
 */
using System.Collections.Generic;
using Client.Item;
using Common;
using UnityEngine;
using Utility.Export;

namespace Game
{
    /// <summary>
    /// Holds the bonus table rows in the order they were deserialized. The GetData methods return
    /// the first row with an exact match or null, and the GetDataList methods return every match,
    /// possibly an empty list.
    /// </summary>
    public class DataBonusManager : IDynamicData
    {
        /// <summary>
        /// A static readonly initializer, so the instance exists before the first Instance access
        /// returns.
        /// </summary>
        private static readonly DataBonusManager instance = new DataBonusManager();

        /// <summary>
        /// Starts empty; Deserialize swaps in a new list, so references taken from DataList before
        /// a Deserialize keep pointing at the old list.
        /// </summary>
        private List<DataBonus> dataList = new List<DataBonus>();

        public static DataBonusManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Returns the live list, so callers that add or remove rows change what every lookup sees.
        /// </summary>
        public List<DataBonus> DataList
        {
            get
            {
                return dataList;
            }
        }

        public int Count
        {
            get
            {
                return dataList.Count;
            }
        }

        public void Clear()
        {
            // Empties the current list in place: code holding DataList sees the change, and
            // GetBasicBonus throws until rows are loaded again.
            dataList.Clear();
        }

        public void Serialize(Utility.Export.IDynamicPacket packet)
        {
            // Writes the list as it stands now; rows added later are not part of this packet.
            packet.Write(dataList);
        }

        public void Deserialize(Utility.Export.IDynamicPacket packet)
        {
            // This replaces the list instead of appending to it.
            dataList = packet.ReadList<DataBonus>();
        }

        /// <summary>
        /// Hands the reader to each row in list order; rows added after this call are not
        /// corrected.
        /// </summary>
        public void CorrectString(StringFileReader reader)
        {
            foreach (DataBonus data in dataList)
            {
                data.CorrectString(reader);
            }
        }

        public DataBonus GetDataById(int id)
        {
            foreach (DataBonus bonus in dataList)
            {
                // Returns on the first match, so when Ids repeat, later rows with that Id are
                // reachable only through GetDataListById.
                if (bonus.Id == id) return bonus;
            }
            return null;
        }

        public List<DataBonus> GetDataListById(int id)
        {
            List<DataBonus> temp = new List<DataBonus>();
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Id == id) temp.Add(bonus);
            }
            return temp;
        }

        public DataBonus GetDataByRemark(string remark)
        {
            foreach (DataBonus bonus in dataList)
            {
                // string == compares ordinally and case-sensitively, so "Gold" does not match
                // "gold"; passing null matches rows whose Remark is null.
                if (bonus.Remark == remark) return bonus;
            }
            return null;
        }

        public List<DataBonus> GetDataListByRemark(string remark)
        {
            List<DataBonus> temp = new List<DataBonus>();
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Remark == remark) temp.Add(bonus);
            }
            return temp;
        }

        public DataBonus GetDataByMax(int max)
        {
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Max == max) return bonus;
            }
            return null;
        }

        public List<DataBonus> GetDataListByMax(int max)
        {
            List<DataBonus> temp = new List<DataBonus>();
            foreach (DataBonus bonus in dataList)
            {
                // Each list lookup builds a new list, so the caller may modify the result without
                // affecting dataList.
                if (bonus.Max == max) temp.Add(bonus);
            }
            return temp;
        }

        public DataBonus GetDataByBasicBonus(int basicBonus)
        {
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.BasicBonus == basicBonus) return bonus;
            }
            return null;
        }

        public List<DataBonus> GetDataListByBasicBonus(int basicBonus)
        {
            List<DataBonus> temp = new List<DataBonus>();
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.BasicBonus == basicBonus) temp.Add(bonus);
            }
            return temp;
        }

        public DataBonus GetDataByMultiple1(int multiple1)
        {
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Multiple1 == multiple1) return bonus;
            }
            return null;
        }

        public List<DataBonus> GetDataListByMultiple1(int multiple1)
        {
            List<DataBonus> temp = new List<DataBonus>();
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Multiple1 == multiple1) temp.Add(bonus);
            }
            return temp;
        }

        public DataBonus GetDataByOdds1(int odds1)
        {
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Odds1 == odds1) return bonus;
            }
            return null;
        }

        public List<DataBonus> GetDataListByOdds1(int odds1)
        {
            List<DataBonus> temp = new List<DataBonus>();
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Odds1 == odds1) temp.Add(bonus);
            }
            return temp;
        }

        public DataBonus GetDataByMultiple2(int multiple2)
        {
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Multiple2 == multiple2) return bonus;
            }
            return null;
        }

        public List<DataBonus> GetDataListByMultiple2(int multiple2)
        {
            List<DataBonus> temp = new List<DataBonus>();
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Multiple2 == multiple2) temp.Add(bonus);
            }
            return temp;
        }

        public DataBonus GetDataByOdds2(int odds2)
        {
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Odds2 == odds2) return bonus;
            }
            return null;
        }

        public List<DataBonus> GetDataListByOdds2(int odds2)
        {
            List<DataBonus> temp = new List<DataBonus>();
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Odds2 == odds2) temp.Add(bonus);
            }
            return temp;
        }

        public DataBonus GetDataByMultiple3(int multiple3)
        {
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Multiple3 == multiple3) return bonus;
            }
            return null;
        }

        public List<DataBonus> GetDataListByMultiple3(int multiple3)
        {
            List<DataBonus> temp = new List<DataBonus>();
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Multiple3 == multiple3) temp.Add(bonus);
            }
            return temp;
        }

        public DataBonus GetDataByOdds3(int odds3)
        {
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Odds3 == odds3) return bonus;
            }
            return null;
        }

        public List<DataBonus> GetDataListByOdds3(int odds3)
        {
            List<DataBonus> temp = new List<DataBonus>();
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Odds3 == odds3) temp.Add(bonus);
            }
            return temp;
        }

        public DataBonus GetDataByMultiple4(int multiple4)
        {
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Multiple4 == multiple4) return bonus;
            }
            return null;
        }

        public List<DataBonus> GetDataListByMultiple4(int multiple4)
        {
            List<DataBonus> temp = new List<DataBonus>();
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Multiple4 == multiple4) temp.Add(bonus);
            }
            return temp;
        }

        public DataBonus GetDataByOdds4(int odds4)
        {
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Odds4 == odds4) return bonus;
            }
            return null;
        }

        public List<DataBonus> GetDataListByOdds4(int odds4)
        {
            List<DataBonus> temp = new List<DataBonus>();
            foreach (DataBonus bonus in dataList)
            {
                if (bonus.Odds4 == odds4) temp.Add(bonus);
            }
            return temp;
        }

        /// <summary>
        /// Picks the first row whose Max is greater than the score, so the rows must be sorted by
        /// ascending Max. For example, with Max values 100, 200 and 300, a score of 150 returns the
        /// row with Max 200, and a score of 300 or more returns the last row. An empty list throws.
        /// </summary>
        public uint GetBasicBonus(uint score,out int id)
        {
            var bonus = (uint)dataList[0].BasicBonus;
            id = 0;
            foreach (DataBonus item in dataList)
            {
                // Checked on every pass, but it only matters on the first pass. Scores at or above
                // the last Max return the last row.
                if (score >= dataList[dataList.Count - 1].Max)
                {
                    id = dataList[dataList.Count - 1].Id;
                    return (uint)dataList[dataList.Count - 1].BasicBonus;
                }
                // A score equal to a row's Max skips past it: with Max 100, 200 and 300, a score
                // of 200 yields the Max-300 row.
                if (score >= item.Max)
                {
                    continue;
                }
                // id is the row's Id field, not its position, so it cannot be passed to
                // GetRandomMultiple or GetRankName unless Ids equal positions.
                id = item.Id;
                bonus = (uint)item.BasicBonus;
                break;
            }
            return bonus;
        }

        /// <summary>
        /// The index here is a list position, not DataBonus.Id. The roll rp is checked against
        /// cumulative odds. For example, with odds of 50, 30, 15 and 5, rp 60 falls in the second
        /// band (51–80) and returns Multiple2. Any rp above Odds1+Odds2+Odds3 returns Multiple4.
        /// </summary>
        public int GetRandomMultiple(int index,int rp)
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
            var data = dataList[index];
            // Comparisons use <=, so with odds 50, 30, 15 and 5 an rp of 50 still gives Multiple1
            // and 51 gives Multiple2; rp of 0 or below also gives Multiple1.
            if (rp <= data.Odds1) return data.Multiple1;
            if (rp <= data.Odds2 + data.Odds1) return data.Multiple2;
            if (rp <= data.Odds2 + data.Odds1 + data.Odds3) return data.Multiple3;
            return data.Multiple4;
        }

        /// <summary>
        /// The index here is also a list position; the result is the row's Remark in lower case.
        /// </summary>
        public string GetRankName(int index)
        {
            // Throws NullReferenceException if the row's Remark is null.
            return dataList[index].Remark.ToLower();
        }
    }
}
