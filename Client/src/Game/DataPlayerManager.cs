/*
 * Keeps one shared table of DataPlayer rows, which Deserialize fills from a packet and GetDataById
 * searches by id with a linear scan.
 */
using System.Collections.Generic;
using Utility.Export;

namespace Game
{
    /// <summary>
    /// Holds the player skin table.
    /// GetData methods return the first matching row or null.
    /// </summary>
    public class DataPlayerManager : IDynamicData
    {
        /// <summary>
        /// Created once, when the class is first used; every caller reaches the same table through
        /// Instance.
        /// </summary>
        private static readonly DataPlayerManager instance = new DataPlayerManager();

        private List<DataPlayer> dataList = new List<DataPlayer>();

        public static DataPlayerManager Instance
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
            // Replaces the whole list rather than adding to it, so a second load drops the earlier
            // rows; before any load the list is empty and every lookup gives null.
            dataList = packet.ReadList<DataPlayer>();
        }

        public void CorrectString(StringFileReader reader)
        {
            foreach (DataPlayer data in dataList)
            {
                data.CorrectString(reader);
            }
        }

        public DataPlayer GetDataById(int id)
        {
            foreach (DataPlayer data in dataList)
            {
                // Ids follow the skin layout, e.g. skin index 2 with player type 1 is looked up as
                // 2 * 3 + 1 = 7.
                if (data.Id == id) return data;
            }
            return null;
        }
    }
}
