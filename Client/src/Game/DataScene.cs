using Utility.Export;

namespace Game
{
    /// <summary>
    /// Spawn counts of one scene (SceneId is the EnumScene value): coins, items and moving coins on
    /// the map, and AIs per difficulty tier.
    /// </summary>
    public class DataScene : IDynamicData
    {
        public int SceneId { get; private set; }
        public int CoinCount { get; private set; }
        public int ItemCount { get; private set; }
        public int MoveCoinCount { get; private set; }
        public int LowAICount { get; private set; }
        public int MiddleCount { get; private set; }
        public int HeightAICount { get; private set; }
        public int RichAICount { get; private set; }

        /// <summary>
        /// Writes the fields in the order Deserialize reads them.
        /// </summary>
        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(SceneId);
            packet.Write(CoinCount);
            packet.Write(ItemCount);
            packet.Write(MoveCoinCount);
            packet.Write(LowAICount);
            packet.Write(MiddleCount);
            packet.Write(HeightAICount);
            packet.Write(RichAICount);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            SceneId = packet.ReadInt32();
            CoinCount = packet.ReadInt32();
            ItemCount = packet.ReadInt32();
            MoveCoinCount = packet.ReadInt32();
            LowAICount = packet.ReadInt32();
            MiddleCount = packet.ReadInt32();
            HeightAICount = packet.ReadInt32();
            RichAICount = packet.ReadInt32();
        }

        public void CorrectString(StringFileReader reader)
        {
        }
    }
}
