using Utility.Export;

namespace Game
{
    /// <summary>
    /// A particle effect: the prefab under Effects_new, the bone it sticks to (empty for none) and
    /// how long it plays before it stops itself (0 leaves the stop to the caller).
    /// </summary>
    public class DataEffect : IDynamicData
    {
        public int Id { get; private set; }
        public string Name { get; private set; }
        public string AnchorPoint { get; private set; }
        public float Duration { get; private set; }

        /// <summary>
        /// Writes the fields in the order Deserialize reads them.
        /// </summary>
        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(Id);
            packet.Write(Name);
            packet.Write(AnchorPoint);
            packet.Write(Duration);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            Id = packet.ReadInt32();
            Name = packet.ReadString();
            AnchorPoint = packet.ReadString();
            Duration = packet.ReadFloat();
        }

        public void CorrectString(StringFileReader reader)
        {
        }
    }
}
