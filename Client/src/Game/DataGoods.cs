using Utility.Export;

namespace Game
{
    /// <summary>
    /// Goods a player can own: a skin, whose GoodsType is the player type it dresses (1..3), or gold
    /// worth GoodsValue.
    /// </summary>
    public class DataGoods : IDynamicData
    {
        public int GoodsId { get; private set; }
        public int GoodsType { get; private set; }
        public int GoodsValue { get; private set; }

        /// <summary>
        /// Writes the fields in the order Deserialize reads them.
        /// </summary>
        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(GoodsId);
            packet.Write(GoodsType);
            packet.Write(GoodsValue);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            GoodsId = packet.ReadInt32();
            GoodsType = packet.ReadInt32();
            GoodsValue = packet.ReadInt32();
        }

        public void CorrectString(StringFileReader reader)
        {
        }
    }
}
