/*
 * Row type for the level table. Deserialize fills the properties from a packet in a fixed field
 * order, Serialize writes them back in the same order, and CorrectString does nothing. DataManager
 * fills these rows through DataLevelManager, and PlayerBase looks them up by its Level for
 * FlyDuration and the energy recovery rate.
 */
using Utility.Export;

namespace Game
{
    /// <summary>
    /// One player level: the score it starts at (Point) and the size, trigger, flight, stamina and
    /// camera values that come with it.
    /// </summary>
    public class DataLevel : IDynamicData
    {
        /// <summary>
        /// Setters are private, so outside code cannot change a row; only Deserialize fills it.
        /// </summary>
        public int Id { get; private set; }
        public int Point { get; private set; }
        public int Scale { get; private set; }
        public int TriggerFactor { get; private set; }
        public float Cooldown { get; private set; }
        public float FlyDistance { get; private set; }
        public float FlyDuration { get; private set; }
        public float HeadUIHeight { get; private set; }
        public int Stamina { get; private set; }
        public float Distance { get; private set; }
        public float Height { get; private set; }
        /// <summary>
        /// Stored as a percentage; PlayerBase divides it by 100, so 5 becomes 0.05.
        /// </summary>
        public int Enery { get; private set; }
        public float AnimationSpeed { get; private set; }

        /// <summary>
        /// Writes the fields in the order Deserialize reads them.
        /// </summary>
        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(Id);
            packet.Write(Point);
            packet.Write(Scale);
            packet.Write(TriggerFactor);
            packet.Write(Cooldown);
            packet.Write(FlyDistance);
            packet.Write(FlyDuration);
            packet.Write(HeadUIHeight);
            packet.Write(Stamina);
            packet.Write(Distance);
            packet.Write(Height);
            packet.Write(Enery);
            packet.Write(AnimationSpeed);
        }

        public void Deserialize(IDynamicPacket packet)
        {
            // Reads must follow the file's column order exactly. Moving one line shifts every
            // later field and mixes up the int and float reads.
            Id = packet.ReadInt32();
            Point = packet.ReadInt32();
            Scale = packet.ReadInt32();
            TriggerFactor = packet.ReadInt32();
            Cooldown = packet.ReadFloat();
            FlyDistance = packet.ReadFloat();
            FlyDuration = packet.ReadFloat();
            HeadUIHeight = packet.ReadFloat();
            Stamina = packet.ReadInt32();
            Distance = packet.ReadFloat();
            Height = packet.ReadFloat();
            Enery = packet.ReadInt32();
            AnimationSpeed = packet.ReadFloat();
        }

        /// <summary>
        /// Intentionally empty: the row has no string fields to correct.
        /// </summary>
        public void CorrectString(StringFileReader reader)
        {
        }
    }
}
