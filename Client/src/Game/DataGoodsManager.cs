/*
 * Keeps the goods table in one shared instance. Deserialize loads the list from a packet,
 * CorrectString passes the string reader on to each row, and GetDataByGoodsId scans the rows in
 * the order they were read to find one entry by its goods id.
 */
using System.Collections.Generic;
using Utility.Export;

namespace Game
{
    /// <summary>
    /// Holds the goods table.
    /// GetData methods return the first matching row or null.
    /// </summary>
    public class DataGoodsManager : IDynamicData
    {
        private static readonly DataGoodsManager instance = new DataGoodsManager();

        private List<DataGoods> dataList = new List<DataGoods>();

        public static DataGoodsManager Instance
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
            // The list read from the packet replaces the field; earlier rows are not kept.
            dataList = packet.ReadList<DataGoods>();
        }

        public void CorrectString(StringFileReader reader)
        {
            foreach (DataGoods data in dataList)
            {
                data.CorrectString(reader);
            }
        }

        /// <summary>
        /// With duplicate goods ids the first row read wins.
        /// </summary>
        public DataGoods GetDataByGoodsId(int goodsId)
        {
            foreach (DataGoods data in dataList)
            {
                if (data.GoodsId == goodsId) return data;
            }
            return null;
        }
    }
}
