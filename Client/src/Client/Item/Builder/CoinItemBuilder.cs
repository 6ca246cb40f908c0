/*
 * Builds a coin item step by step for IItemBuilder. ResLoad instantiates a prefab at the origin
 * and stores it in m_currentBuilderItemObj. SetPosition, SetScale and AddBehaviour change nothing
 * and only report whether that object exists.
 */
using UnityEngine;
using Utility.Export;

namespace Client.Item.Builder
{
    /// <summary>
    /// 道具建造器    
    /// </summary>
    class CoinItemBuilder : IItemBuilder
    {
        /// <summary>
        /// Set only by ResLoad, and each successful ResLoad overwrites it. The later build steps
        /// return true only while it is non-null.
        /// </summary>
        private GameObject m_currentBuilderItemObj = null;
        private IXLog m_log = XLog.GetLog<CoinItemBuilder>();

        public bool InitBuildData()
        {
            return true;
        }

        public bool ResLoad()
        {
            GameObject itemPrefab = Resources.Load("") as GameObject;
            // When the prefab fails to load, no object is made and the field keeps its previous
            // value.
            if (null == itemPrefab)
            {
                m_log.Error(string.Format("null == itemPrefab:{0}", ""));
                return false;
            }

            GameObject go = new GameObject("name");
            m_currentBuilderItemObj = Object.Instantiate(itemPrefab, Vector3.zero, Quaternion.identity) as GameObject;

            return true;
        }

        public bool SetPosition()
        {
            if (m_currentBuilderItemObj != null)
            {
                return true;
            }
            return false;
        }

        public bool SetScale()
        {
            if (m_currentBuilderItemObj != null)
            {
                return true;
            }
            return false;
        }

        public bool AddBehaviour()
        {
            if (m_currentBuilderItemObj != null)
            {
                return true;
            }
            return false;
        }
        
    }
}
