using Utility.Export;

namespace Game
{
    /// <summary>
    /// An avatar in the selection list: its name and model under Model/Player.
    /// </summary>
    public class DataAvatar : IDynamicData
    {
        public int Id { get; private set; }
        public string Name { get; private set; }
        public string ModelFile { get; private set; }

        /// <summary>
        /// Writes the fields in the order Deserialize reads them.
        /// </summary>
        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(Id);
            packet.Write(Name);
            packet.Write(ModelFile);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            Id = packet.ReadInt32();
            Name = packet.ReadString();
            ModelFile = packet.ReadString();
        }

        public void CorrectString(StringFileReader reader)
        {
        }
    }
}
