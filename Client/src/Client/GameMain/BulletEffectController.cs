/*
 * Pools hit-effect objects for shots. ShotOnce takes an instance from GetBulletEffectInstance and
 * puts it at the head of a linked list. It then positions and activates the instance and sets its
 * direction, so the list runs from newest at the front to oldest at the back. Reuse takes from the
 * back. An inactive oldest instance is recycled. More than 20 entries force the oldest to be
 * recycled even if it is active. Otherwise a new instance is created from the prefab path set by
 * SetBulletEffect.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using Utility.Export;

namespace Client.GameMain
{
    /// <summary>
    /// 子弹特效管理
    /// </summary>
    class BulletEffectController : Singleton<BulletEffectController>
    {
        string m_strBulletEffectPath = string.Empty;

        LinkedList<BulletEffectBehaviour> m_linkedListBulletEffect = new LinkedList<BulletEffectBehaviour>();

        IXLog m_log = XLog.GetLog<BulletEffectController>();

        public BulletEffectController()
        {
            // Default effect path. SetBulletEffect can replace it, which affects only instances
            // created afterwards.
            SetBulletEffect("Effect/Explosions/Fire_Hit");
        }

        /// <summary>
        /// 初始化子弹特效
        /// </summary>
        /// <param name="strBulletEffect"></param>
        public void SetBulletEffect(string strBulletEffect)
        {
            m_strBulletEffectPath = strBulletEffect;
        }

        public void ShotOnce(Vector3 pos, Vector3 direction)
        {
            BulletEffectBehaviour effect = GetBulletEffectInstance();
            m_linkedListBulletEffect.AddFirst(effect);

            effect.TransformCached.position = pos;
            effect.GameObjectCached.SetActive(true);

            effect.Direction = direction;
        }

        BulletEffectBehaviour GetBulletEffectInstance()
        {
            LinkedListNode<BulletEffectBehaviour> lastNode = m_linkedListBulletEffect.Last;

            // At 21 or more entries the oldest is reused whatever its state, so the list stays at
            // 21 entries after ShotOnce adds it back.
            if (m_linkedListBulletEffect.Count > 20)
            {
                //备份最后一个实例，让出保留
                BulletEffectBehaviour bulletEffectTemp = lastNode.Value;
                m_linkedListBulletEffect.RemoveLast();
                return bulletEffectTemp;
            }
            else
            {
                if (lastNode != null)
                {
                    BulletEffectBehaviour bulletEffect = lastNode.Value;
                    // An inactive tail instance is reused. Only the tail is checked, so inactive
                    // instances nearer the front do not stop a new one being created.
                    if (!bulletEffect.GameObjectCached.activeSelf)
                    {
                        m_linkedListBulletEffect.RemoveLast();
                        return bulletEffect;
                    }
                }

                GameObject bulletEffectPrefab = Resources.Load(m_strBulletEffectPath) as GameObject;
                if (null == bulletEffectPrefab)
                {
                    m_log.Error(string.Format("null == bulletEffectPrefab:{0}", m_strBulletEffectPath));
                }
                GameObject goEffect = GameObject.Instantiate(bulletEffectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                goEffect.transform.localScale = Vector3.one;
                return goEffect.AddComponent<BulletEffectBehaviour>();
            }
        }
    }
}
