/*
 * Keeps the avatar table in one shared instance. Deserialize loads the list from a packet,
 * DataList hands out that list itself, and GetDataById scans it in the order it was read.
 */
using System.Collections.Generic;
using Utility.Export;

namespace Game
{
    /// <summary>
    /// Holds the avatar list in display order.
    /// GetData methods return the first matching row or null.
    /// </summary>
    public class DataAvatarManager : IDynamicData
    {
        private static readonly DataAvatarManager instance = new DataAvatarManager();

        private List<DataAvatar> dataList = new List<DataAvatar>();

        public static DataAvatarManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Returns the stored list, not a copy, so a caller that adds or removes entries changes
        /// the table.
        /// </summary>
        public List<DataAvatar> DataList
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
            // A new list replaces the old one, so a reference taken from DataList before a reload
            // still points at the old rows.
            dataList = packet.ReadList<DataAvatar>();
        }

        public void CorrectString(StringFileReader reader)
        {
            foreach (DataAvatar data in dataList)
            {
                data.CorrectString(reader);
            }
        }

        /// <summary>
        /// Looks at each row in turn; with duplicate ids the earlier row wins.
        /// </summary>
        public DataAvatar GetDataById(int id)
        {
            foreach (DataAvatar data in dataList)
            {
                if (data.Id == id) return data;
            }
            return null;
        }
    }
}
