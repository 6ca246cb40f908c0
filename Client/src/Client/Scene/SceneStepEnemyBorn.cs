/*
 * Scene step that spawns one AI enemy when started. Load reads the enemy type id and spawn
 * position from the step element. Start asks PlayerManager to create the enemy and activates it,
 * and the step then finishes through the base class timer.
 */
using System;
using System.Xml;
using UnityEngine;
using Client;
using Common;
using Utility.Export;
using Client.Player;

namespace Client.Scene
{
    class SceneStepEnemyBorn : SceneStepBase
    {
        public int EnemyTypeId { get; set; }

        //怪出生位置
        Vector2 m_vec2Pos = Vector2.zero;

        IXLog m_log = XLog.GetLog<SceneStepEnemyBorn>();

        public SceneStepEnemyBorn()
        {
            m_eSceneStepType = EnumSceneStepType.eSceneStepType_EnemyBorn;
        }

        public override bool Load(XmlNode nodeStep)
        {
            if (null == nodeStep)
            {
                return false;
            }

            XmlNode typeidNode = nodeStep.SelectSingleNode("typeid");
            if (null == typeidNode)
            {
                return false;
            }
            // Non-numeric text throws here; CreateSceneStep catches the exception and drops the
            // step.
            EnemyTypeId = Convert.ToInt32(typeidNode.InnerText);

            XmlNode posNode = nodeStep.SelectSingleNode("pos");

            // Both typeid and pos children are required; a missing one fails the load and the step
            // is discarded.
            if (null == posNode)
            {
                return false;
            }

            m_vec2Pos = UnityTools.String2Vector2(posNode.InnerText);

            return true;
        }

        public override void Start()
        {
            base.Start();

            PlayerBase enemy = Singleton<PlayerManager>.singleton.CreatePlayerAI(EnemyTypeId);
            if (enemy != null)
            {
                enemy.SetActive(true);
            }
            else
            {
                m_log.Error("null == enemy:" + EnemyTypeId);
            }
        }
    }
}
