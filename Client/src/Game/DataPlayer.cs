using Utility.Export;

namespace Game
{
    /// <summary>
    /// Starting score, speed and model of a skin: ids are skin index * 3 + player type (1..3), the
    /// same ids as the store and goods rows of the skins.
    /// </summary>
    public class DataPlayer : IDynamicData
    {
        public int Id { get; private set; }
        public int Point { get; private set; }
        public int Speed { get; private set; }
        public string ModelFile { get; private set; }

        /// <summary>
        /// Writes the fields in the order Deserialize reads them.
        /// </summary>
        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(Id);
            packet.Write(Point);
            packet.Write(Speed);
            packet.Write(ModelFile);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            Id = packet.ReadInt32();
            Point = packet.ReadInt32();
            Speed = packet.ReadInt32();
            ModelFile = packet.ReadString();
        }

        public void CorrectString(StringFileReader reader)
        {
        }
    }
}
