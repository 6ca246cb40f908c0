using System.Collections.Generic;
using Utility.Export;

namespace Game
{
    /// <summary>
    /// Holds the level table, keyed 1..Count with rising Point.
    /// GetData methods return the first matching row or null.
    /// </summary>
    public class DataLevelManager : IDynamicData
    {
        private static readonly DataLevelManager instance = new DataLevelManager();

        private List<DataLevel> dataList = new List<DataLevel>();

        public static DataLevelManager Instance
        {
            get
            {
                return instance;
            }
        }

        public int Count
        {
            get
            {
                return dataList.Count;
            }
        }

        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(dataList);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            // This replaces the list instead of appending to it.
            dataList = packet.ReadList<DataLevel>();
        }

        public void CorrectString(StringFileReader reader)
        {
            foreach (DataLevel data in dataList)
            {
                data.CorrectString(reader);
            }
        }

        public DataLevel GetDataById(int id)
        {
            foreach (DataLevel data in dataList)
            {
                if (data.Id == id) return data;
            }
            return null;
        }

        /// <summary>
        /// The points between this level and the next; level must be below Count.
        /// </summary>
        public int GetCurrentNeededXP(int level)
        {
            return GetDataById(level + 1).Point - GetDataById(level).Point;
        }
    }
}
