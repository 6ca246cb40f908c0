using System.Collections.Generic;
using Utility.Export;

namespace Game
{
    /// <summary>
    /// Holds the effect table; its ids are those of EnumEffect and EnumEffectType and the few literal
    /// ids EffectManager is called with.
    /// GetData methods return the first matching row or null.
    /// </summary>
    public class DataEffectManager : IDynamicData
    {
        private static readonly DataEffectManager instance = new DataEffectManager();

        private List<DataEffect> dataList = new List<DataEffect>();

        public static DataEffectManager Instance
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
            dataList = packet.ReadList<DataEffect>();
        }

        public void CorrectString(StringFileReader reader)
        {
            foreach (DataEffect data in dataList)
            {
                data.CorrectString(reader);
            }
        }

        public DataEffect GetDataById(int id)
        {
            foreach (DataEffect data in dataList)
            {
                if (data.Id == id) return data;
            }
            return null;
        }
    }
}
