/*
 * Holds one AI configuration record that moves through an IDynamicPacket. Serialize writes the
 * nine properties in a fixed order, and Deserialize reads them back in that same order and with
 * matching types. Because the setters are private, Deserialize is the only way the values get set.
 */
using Utility.Export;

namespace Game
{
    using UnityEngine;

    public class DataAi : IDynamicData
    {
        public int Level { get; private set; }
        public bool IsUseFireSkill { get; private set; }
        public bool IsUseAddSpeed { get; private set; }
        public bool IsUseItem { get; private set; }
        public float SearchDuration { get; private set; }
        public float SearchRange { get; private set; }
        public float WarningRange { get; private set; }
        public float WarningDuration { get; private set; }
        public bool IsOnlyFindCoin { get; private set; }

        /// <summary>
        /// The write order is the packet layout: an int, three bools, four floats, then a bool.
        /// </summary>
        public void Serialize(IDynamicPacket packet)
        {
            packet.Write(Level);
            packet.Write(IsUseFireSkill);
            packet.Write(IsUseAddSpeed);
            packet.Write(IsUseItem);
            packet.Write(SearchDuration);
            packet.Write(SearchRange);
            packet.Write(WarningRange);
            packet.Write(WarningDuration);
            packet.Write(IsOnlyFindCoin);
        }

        /// <summary>
        /// Each read must match Serialize in position and type, or later values pick up the wrong
        /// data.
        /// </summary>
        public void Deserialize(IDynamicPacket packet)
        {
            Level = packet.ReadInt32();
            IsUseFireSkill = packet.ReadBoolean();
            IsUseAddSpeed = packet.ReadBoolean();
            IsUseItem = packet.ReadBoolean();
            SearchDuration = packet.ReadFloat();
            SearchRange = packet.ReadFloat();
            WarningRange = packet.ReadFloat();
            WarningDuration = packet.ReadFloat();
            IsOnlyFindCoin =packet.ReadBoolean();
        }

        /// <summary>
        /// Left empty; the record has no string properties.
        /// </summary>
        public void CorrectString(StringFileReader reader)
        {
            
        }
    }
}
