/*
 * Holds one bonus record, with an Id, a Remark string, Max, BasicBonus and four numbered
 * Multiple/Odds pairs, passed through an IDynamicPacket. Serialize and Deserialize mirror each
 * other field for field, so a change to one needs the same change in the other. The private
 * setters leave Deserialize as the only way the values get set.
 */
namespace Game
{
    public class DataBonus : Utility.Export.IDynamicData
    {
        /// <summary>
        /// The layout is Id, Remark, then ten ints, with each Multiple written just before its
        /// Odds.
        /// </summary>
        public void Serialize(Utility.Export.IDynamicPacket packet)
        {
            packet.Write(Id);
            packet.Write(Remark);
            packet.Write(Max);
            packet.Write(BasicBonus);
            packet.Write(Multiple1);
            packet.Write(Odds1);
            packet.Write(Multiple2);
            packet.Write(Odds2);
            packet.Write(Multiple3);
            packet.Write(Odds3);
            packet.Write(Multiple4);
            packet.Write(Odds4);
        }

        /// <summary>
        /// Remark is the only string; every other value is read with ReadInt32, in Serialize's
        /// order.
        /// </summary>
        public void Deserialize(Utility.Export.IDynamicPacket packet)
        {
            Id = packet.ReadInt32();
            Remark = packet.ReadString();
            Max = packet.ReadInt32();
            BasicBonus = packet.ReadInt32();
            Multiple1 = packet.ReadInt32();
            Odds1 = packet.ReadInt32();
            Multiple2 = packet.ReadInt32();
            Odds2 = packet.ReadInt32();
            Multiple3 = packet.ReadInt32();
            Odds3 = packet.ReadInt32();
            Multiple4 = packet.ReadInt32();
            Odds4 = packet.ReadInt32();
        }

        /// <summary>
        /// Empty, so Remark keeps the value read from the packet.
        /// </summary>
        public void CorrectString(StringFileReader reader)
        {
        }
        
        public int Id { get; private set; }
        public string Remark { get; private set; }
        public int Max { get; private set; }
        public int BasicBonus { get; private set; }
        public int Multiple1 { get; private set; }
        public int Odds1 { get; private set; }
        public int Multiple2 { get; private set; }
        public int Odds2 { get; private set; }
        public int Multiple3 { get; private set; }
        public int Odds3 { get; private set; }
        public int Multiple4 { get; private set; }
        public int Odds4 { get; private set; }
    }
}
