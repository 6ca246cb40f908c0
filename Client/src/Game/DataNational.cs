using Utility.Export;

namespace Game
{
    /// <summary>
    /// A nation and its banner sprite; NationName is the country name the IP lookup saves.
    /// </summary>
    public class DataNational : IDynamicData
    {
        public int Id { get; private set; }
        public string NationName { get; private set; }
        public string BannerSpriteName { get; private set; }

        /// <summary>
        /// Writes the fields in the order Deserialize reads them.
        /// </summary>
        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(Id);
            packet.Write(NationName);
            packet.Write(BannerSpriteName);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            Id = packet.ReadInt32();
            NationName = packet.ReadString();
            BannerSpriteName = packet.ReadString();
        }

        public void CorrectString(StringFileReader reader)
        {
        }
    }
}
