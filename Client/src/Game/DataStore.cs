using Utility.Export;

namespace Game
{
    /// <summary>
    /// A store commodity. Id is the goods id as a string; Useamount is the price in coins,
    /// Commoditycounter the store tab (commoditycounter) and Winprobability the 0..100 odds of the
    /// prize draw.
    /// </summary>
    public class DataStore : IDynamicData
    {
        public string Id { get; private set; }
        public string Commodityicon { get; private set; }
        public int Usetype { get; private set; }
        public int Useamount { get; private set; }
        public int Commoditysort { get; private set; }
        public string Commoditymodel { get; private set; }
        public int Commoditycounter { get; private set; }
        public int Winprobability { get; private set; }
        public bool Isshow { get; private set; }

        /// <summary>
        /// Writes the fields in the order Deserialize reads them.
        /// </summary>
        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(Id);
            packet.Write(Commodityicon);
            packet.Write(Usetype);
            packet.Write(Useamount);
            packet.Write(Commoditysort);
            packet.Write(Commoditymodel);
            packet.Write(Commoditycounter);
            packet.Write(Winprobability);
            packet.Write(Isshow);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            Id = packet.ReadString();
            Commodityicon = packet.ReadString();
            Usetype = packet.ReadInt32();
            Useamount = packet.ReadInt32();
            Commoditysort = packet.ReadInt32();
            Commoditymodel = packet.ReadString();
            Commoditycounter = packet.ReadInt32();
            Winprobability = packet.ReadInt32();
            Isshow = packet.ReadBoolean();
        }

        public void CorrectString(StringFileReader reader)
        {
        }
    }
}
