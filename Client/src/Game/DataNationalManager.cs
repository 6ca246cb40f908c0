/*
 * Keeps one shared list of nation rows that Deserialize swaps out wholesale, and finds rows by id
 * or by name with linear scans.
 */
using System.Collections.Generic;
using Utility.Export;

namespace Game
{
    /// <summary>
    /// Holds the nation table; AIs pick a random row by id.
    /// GetData methods return the first matching row or null.
    /// </summary>
    public class DataNationalManager : IDynamicData
    {
        /// <summary>
        /// Built once when the type initialises, so every caller reads and loads the same list.
        /// </summary>
        private static readonly DataNationalManager instance = new DataNationalManager();

        private List<DataNational> dataList = new List<DataNational>();

        public static DataNationalManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy; a reference held across a later Deserialize still
        /// points at the old rows.
        /// </summary>
        public List<DataNational> DataList
        {
            get
            {
                return dataList;
            }
        }

        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(dataList);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            // This replaces the list instead of appending to it.
            dataList = packet.ReadList<DataNational>();
        }

        public void CorrectString(StringFileReader reader)
        {
            foreach (DataNational data in dataList)
            {
                data.CorrectString(reader);
            }
        }

        public DataNational GetDataById(int id)
        {
            foreach (DataNational data in dataList)
            {
                if (data.Id == id) return data;
            }
            return null;
        }

        /// <summary>
        /// The == test is ordinal and case-sensitive, so "china" misses a row named "China"; a null
        /// name matches only a row whose NationName is null.
        /// </summary>
        public DataNational GetDataByNationName(string nationName)
        {
            foreach (DataNational data in dataList)
            {
                if (data.NationName == nationName) return data;
            }
            return null;
        }
    }
}
