using System.Collections.Generic;
using Utility.Export;

namespace Game
{
    /// <summary>
    /// Holds the item table rows in file order; ItemManager builds its random pool from DataList.
    /// GetData methods return the first matching row or null.
    /// </summary>
    public class DataItemManager : IDynamicData
    {
        private static readonly DataItemManager instance = new DataItemManager();

        private List<DataItem> dataList = new List<DataItem>();

        public static DataItemManager Instance
        {
            get
            {
                return instance;
            }
        }

        public List<DataItem> DataList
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
            dataList = packet.ReadList<DataItem>();
        }

        public void CorrectString(StringFileReader reader)
        {
            foreach (DataItem data in dataList)
            {
                data.CorrectString(reader);
            }
        }

        public DataItem GetDataById(int id)
        {
            foreach (DataItem data in dataList)
            {
                if (data.Id == id) return data;
            }
            return null;
        }
    }
}
