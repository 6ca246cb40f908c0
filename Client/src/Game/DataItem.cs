using Utility.Export;

namespace Game
{
    /// <summary>
    /// One pickup or item row. Id is also the item type id: 300 a dropped coin, 301 a coin, 302 a
    /// moving coin, 111 the stop-move trap. TypeID is an EnumFightItemType value; Precent is the
    /// weight in the random-spawn pool (0 keeps the item out of it).
    /// </summary>
    public class DataItem : IDynamicData
    {
        public int Id { get; private set; }
        public int TypeID { get; private set; }
        public int Param { get; private set; }
        public float Duration { get; private set; }
        public float Range { get; private set; }
        public int Precent { get; private set; }
        public bool Disappear { get; private set; }
        public int ExtraPoint { get; private set; }
        public bool Pickable { get; private set; }
        public int UsingEffectId { get; private set; }
        public string UsingAudioId { get; private set; }
        public string ModelFile { get; private set; }
        public string Icon { get; private set; }
        public int StringId { get; private set; }

        /// <summary>
        /// Writes the fields in the order Deserialize reads them.
        /// </summary>
        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(Id);
            packet.Write(TypeID);
            packet.Write(Param);
            packet.Write(Duration);
            packet.Write(Range);
            packet.Write(Precent);
            packet.Write(Disappear);
            packet.Write(ExtraPoint);
            packet.Write(Pickable);
            packet.Write(UsingEffectId);
            packet.Write(UsingAudioId);
            packet.Write(ModelFile);
            packet.Write(Icon);
            packet.Write(StringId);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            Id = packet.ReadInt32();
            TypeID = packet.ReadInt32();
            Param = packet.ReadInt32();
            Duration = packet.ReadFloat();
            Range = packet.ReadFloat();
            Precent = packet.ReadInt32();
            Disappear = packet.ReadBoolean();
            ExtraPoint = packet.ReadInt32();
            Pickable = packet.ReadBoolean();
            UsingEffectId = packet.ReadInt32();
            UsingAudioId = packet.ReadString();
            ModelFile = packet.ReadString();
            Icon = packet.ReadString();
            StringId = packet.ReadInt32();
        }

        public void CorrectString(StringFileReader reader)
        {
        }
    }
}
