/*
 * A Unity component that, on Start, picks one of its configured type ids at random, or 0 when the
 * array is empty. In the editor it draws a yellow sphere of the given radius while selected.
 */
using UnityEngine;

namespace Client.Item
{
    internal class ItemPredefineBehaviour : MonoBehaviour {

        public uint[] typeID;
        public float duration = 5f;
        public float radius = 2;

        private float m_fUpdateWarningRangeTime;
        private uint nextTypeID;

        void Start () {
            nextTypeID = GetNextTypeID();
        }

        private uint GetNextTypeID()
        {
            if (typeID.Length != 0)
            {
                // The int upper bound is exclusive, so every element can be chosen.
                int index = Random.Range(0, typeID.Length);
                return typeID[index];
            }

            return 0;
        }

        void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(transform.position, radius);
        }
    }
}
