using System.Collections.Generic;
using Utility.Export;

namespace Game
{
    /// <summary>
    /// Holds the store table in file order; the first three shown rows are the default skins.
    /// GetData methods return the first matching row or null; GetDataList methods return every match.
    /// </summary>
    public class DataStoreManager : IDynamicData
    {
        private static readonly DataStoreManager instance = new DataStoreManager();

        private List<DataStore> dataList = new List<DataStore>();

        public static DataStoreManager Instance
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
            // This replaces the list instead of appending to it.
            dataList = packet.ReadList<DataStore>();
        }

        public void CorrectString(StringFileReader reader)
        {
            foreach (DataStore data in dataList)
            {
                data.CorrectString(reader);
            }
        }

        public DataStore GetDataById(string id)
        {
            foreach (DataStore data in dataList)
            {
                if (data.Id == id) return data;
            }
            return null;
        }

        public List<DataStore> GetDataListByIsshow(bool isshow)
        {
            List<DataStore> temp = new List<DataStore>();
            foreach (DataStore data in dataList)
            {
                if (data.Isshow == isshow) temp.Add(data);
            }
            return temp;
        }
    }
}
