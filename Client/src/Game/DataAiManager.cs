/*
 * Keeps the AI table in one shared instance. Deserialize loads the whole list from a packet,
 * CorrectString passes the string reader on to each row, and GetDataByLevel scans the rows in the
 * order they were read.
 */
using System.Collections.Generic;
using Utility.Export;

namespace Game
{
    /// <summary>
    /// Holds the AI settings, one row per AI level 1..4.
    /// GetData methods return the first matching row or null.
    /// </summary>
    public class DataAiManager : IDynamicData
    {
        private static readonly DataAiManager instance = new DataAiManager();

        private List<DataAi> dataList = new List<DataAi>();

        public static DataAiManager Instance
        {
            get
            {
                return instance;
            }
        }

        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(dataList);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            // The list read from the packet replaces the field, so a second load drops the rows of
            // the first.
            dataList = packet.ReadList<DataAi>();
        }

        public void CorrectString(StringFileReader reader)
        {
            foreach (DataAi data in dataList)
            {
                data.CorrectString(reader);
            }
        }

        /// <summary>
        /// With two rows of the same level, the one read first is returned.
        /// </summary>
        public DataAi GetDataByLevel(int level)
        {
            foreach (DataAi data in dataList)
            {
                if (data.Level == level) return data;
            }
            return null;
        }
    }
}
