using Client.Item;
using UnityEngine;
using Client.Common;
using Client.UI;
using norleTia.Platform;
using Client.Player;
using Common;

namespace Client.Tutorial
{
    class TutorialBase
    {
        public virtual void OnEnter()
        {

        }

        public virtual void OnLeave()
        {

        }

        public virtual void OnLaterLeave()
        {
        }

        public virtual void Update()
        {
            
        }
    }
        /// <summary>
    /// 基础模式
    /// </summary>
    class ModeBasisTutorial : TutorialBase
    {

        private bool m_bIsStartMoveTutorial = false;

        public override void OnEnter()
        {
            Debug.Log("onLove");
            base.OnEnter();
            DlgTutorial.singleton.SetVisible(true);
            // The sprite may be missing, so its parent object is shown only when the sprite
            // exists.
            if (DlgTutorial.singleton.uiBehaviour.m_Sprite_modeBasis != null)
            {
                DlgTutorial.singleton.uiBehaviour.m_Sprite_modeBasis.CachedTransform.parent.gameObject.SetActive(true);
            }

            // Logs the analytics event for the hint opening.
            Singleton<PluginToolWrapper>.singleton.ToggleUMEvent("t_tips_open");
            Singleton<ItemManager>.singleton.InitDataItem();
            // Item and AI updates stay paused while the hint is shown.
            Singleton<ItemManager>.singleton.IsAllowUpdateItem = false;
            Singleton<PlayerManager>.singleton.IsAllowUpdateAI = false;
        }

        public override void Update()
        {
            base.Update();
            if (Input.GetMouseButtonDown(0))
            {
                Debug.Log("mouse down");
                // The flag lets only the first tap change the state. Later taps do nothing.
                if (!m_bIsStartMoveTutorial)
                {
                    Singleton<TutorialManager>.singleton.ChangeTutorialState(EnumTutorialState.Idle);
                    m_bIsStartMoveTutorial = true;
                }
            }
        }

        public override void OnLeave()
        {
            Debug.Log("onLove");
            base.OnLeave();
            DlgTutorial.singleton.uiBehaviour.m_Sprite_modeBasis.CachedTransform.parent.gameObject.SetActive(false);
            // Logs the pass event, then shows the rules tip.
            Singleton<PluginToolWrapper>.singleton.ToggleUMEvent("t_tips_pass");
            DlgRuleTip.singleton.SetVisible(true);
        }
    }
}
