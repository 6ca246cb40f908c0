using Client.Common;
using UnityEngine;

namespace Client.Item
{
    /// <summary>
    /// 移动金币: moves the moving coin on every physics step and turns it away from bumps and
    /// from the danger area. Every item behaviour owns one; only the moving coin moves.
    /// </summary>
    class ItemAI
    {
        public ItemAI(ItemBehaviour behaviour)
        {
            m_behaviour = behaviour;
            SetRandomDir();
        }

        public void Update()
        {
            if (m_behaviour.Item == null || m_behaviour.Item.TypeId != CommonDefine.MOVECOIN_ITEM_ID)
            {
                return;
            }

            if (m_behaviour.IsDangerArea())
            {
                SetRandomDir();
            }

            m_behaviour.UpdatePositionAndDir();
        }

        public void SetRandomDir()
        {
            Vector2 dir = Vector2.up;
            dir.x = Random.Range(-1f, 1f);
            dir.y = Random.Range(-1f, 1f);
            m_behaviour.SetDirection(dir.normalized);
        }

        private ItemBehaviour m_behaviour = null;
    }
}
