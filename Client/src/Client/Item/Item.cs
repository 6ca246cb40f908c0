namespace Client.Item
{
    /// <summary>
    /// 场景中的一个道具: runtime id, item type (DataItem id) and the behaviour that shows it. The
    /// behaviour is pooled and reused, so each new Item joins itself to it.
    /// </summary>
    public class Item
    {
        public Item(uint id, uint typeId, ItemBehaviour behaviour)
        {
            m_unId = id;
            m_unTypeId = typeId;
            m_behaviour = behaviour;
            m_behaviour.Item = this;
        }

        public uint ID
        {
            get { return m_unId; }
        }

        public uint TypeId
        {
            get { return m_unTypeId; }
        }

        public ItemBehaviour Behaviour
        {
            get { return m_behaviour; }
        }

        private uint m_unId = 0;
        private uint m_unTypeId = 0;
        private ItemBehaviour m_behaviour = null;
    }
}
