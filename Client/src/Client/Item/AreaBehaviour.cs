using UnityEngine;

namespace Client.Item
{
    /// <summary>
    /// 区域: base of the map zones that act on players who enter or leave them.
    /// </summary>
    internal class AreaBehaviour : MonoBehaviour
    {
        public virtual void OnTriggerEnter(Collider other)
        {
        }

        public virtual void OnTriggerExit(Collider other)
        {
        }
    }
}
