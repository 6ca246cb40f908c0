/*
 * Holds the values of one shot as independent settable properties; none is checked or derived from
 * another, and each starts at zero until set.
 */
using UnityEngine;

namespace Client.Common
{
    public class ParamShot
    {
        public Vector2 HitPos
        {
            get;
            set;
        }

        public uint TargetId
        {
            get;
            set;
        }

        /// <summary>
        /// Signed, so a change can be negative; nothing here keeps it consistent with HpEnd.
        /// </summary>
        public int HpChange
        {
            get;set;
        }

        public float Distance
        {
            get;
            set;
        }

        public Vector2 Direction
        {
            get;
            set;
        }

        public int HpEnd
        {
            get; set;
        }
    }
}
