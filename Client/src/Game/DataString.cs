using Utility.Export;

namespace Game
{
    /// <summary>
    /// A localised label, found by Id or by Desc, with one column per language.
    /// </summary>
    public class DataString : IDynamicData
    {
        public int Id { get; private set; }
        public string Desc { get; private set; }
        public string Chinese { get; private set; }
        public string Taiwan { get; private set; }
        public string English { get; private set; }

        /// <summary>
        /// Writes the fields in the order Deserialize reads them.
        /// </summary>
        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(Id);
            packet.Write(Desc);
            packet.Write(Chinese);
            packet.Write(Taiwan);
            packet.Write(English);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            Id = packet.ReadInt32();
            Desc = packet.ReadString();
            Chinese = packet.ReadString();
            Taiwan = packet.ReadString();
            English = packet.ReadString();
        }

        public void CorrectString(StringFileReader reader)
        {
        }
    }
}
