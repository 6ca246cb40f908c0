using Utility.Export;

namespace Game
{
    /// <summary>
    /// A spawn point of a scene; the ids of one scene are contiguous.
    /// </summary>
    public class DataBornpoint : IDynamicData
    {
        public int Id { get; private set; }
        public int SceneId { get; private set; }
        public float X { get; private set; }
        public float Y { get; private set; }
        public float Z { get; private set; }

        /// <summary>
        /// Writes the fields in the order Deserialize reads them.
        /// </summary>
        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(Id);
            packet.Write(SceneId);
            packet.Write(X);
            packet.Write(Y);
            packet.Write(Z);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            Id = packet.ReadInt32();
            SceneId = packet.ReadInt32();
            X = packet.ReadFloat();
            Y = packet.ReadFloat();
            Z = packet.ReadFloat();
        }

        public void CorrectString(StringFileReader reader)
        {
        }
    }
}
