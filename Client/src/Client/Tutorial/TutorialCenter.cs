using Client.Item;
using UnityEngine;
using Client.Common;
using Client.UI;
using norleTia.Platform;
using Client.Player;
using Common;
using Client.Scene;
using Client.GameMain;
using Client.BattleTip;
using Client.Data.User;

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
            if (DlgTutorial.singleton.uiBehaviour.m_Sprite_modeBasis != null)
            {
                DlgTutorial.singleton.uiBehaviour.m_Sprite_modeBasis.CachedTransform.parent.gameObject.SetActive(false);
            }
            // Logs the pass event, then shows the rules tip.
            Singleton<PluginToolWrapper>.singleton.ToggleUMEvent("t_tips_pass");
            DlgRuleTip.singleton.SetVisible(true);
        }
    }

    /// <summary>
    /// 待机: the mode card is gone; the coins step follows on the next frame.
    /// </summary>
    class IdleTutorial : TutorialBase
    {
        public override void Update()
        {
            base.Update();
            Singleton<TutorialManager>.singleton.ChangeTutorialState(EnumTutorialState.EnumTutoralWithCoins);
        }
    }

    /// <summary>
    /// A step that shows its guide text at the top of DlgTutorial while it lasts.
    /// </summary>
    class GuideTutorial : TutorialBase
    {
        private int m_nGuideId;

        public GuideTutorial(int guideId)
        {
            m_nGuideId = guideId;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            DlgTutorial.singleton.RefreshTopGuidContent(LanguageManager.singleton.GetLabelById(m_nGuideId));
        }

        public override void OnLeave()
        {
            base.OnLeave();
            DlgTutorial.singleton.CloseTopGuidContent();
        }
    }

    /// <summary>
    /// 吃豆子: the role enters the arena. GameStateBattle.Enter skipped the player setup for the
    /// tutorial, and its SceneLoadedEvent was registered after the battle scene had loaded, so both
    /// run here (items, battle HUD). The match timer it starts is stopped: the guided steps have no
    /// clock. Item updates stay paused, so the scene's coins do not refill; taking the last one
    /// moves on (ItemManager).
    /// </summary>
    class CoinsTutorial : GuideTutorial
    {
        public CoinsTutorial() : base(61)
        {
        }

        public override void OnEnter()
        {
            Singleton<PlayerManager>.singleton.Init();
            Singleton<PlayerRole>.singleton.Born(Random.Range(1, 4));
            Singleton<BattleTipInfoManager>.singleton.SendMessageCount = 0;
            Singleton<GameSceneManager>.singleton.OnLevelWasLoaded(Singleton<GameSceneManager>.singleton.SceneIndex);
            Singleton<PlayerRole>.singleton.StopGameTimeProgress();
            base.OnEnter();
        }
    }

    /// <summary>
    /// 打怪: AI fighters come again; the role's first kill readies the battle.
    /// </summary>
    class MonsterTutorial : GuideTutorial
    {
        public MonsterTutorial() : base(62)
        {
        }

        public override void OnEnter()
        {
            base.OnEnter();
            Singleton<PlayerManager>.singleton.IsAllowUpdateAI = true;
        }

        public override void Update()
        {
            base.Update();
            if (Singleton<PlayerRole>.singleton.KillCount > 0)
            {
                DlgTutorial.singleton.StartTutorialBattle();
            }
        }
    }

    /// <summary>
    /// 战斗准备: items come again and the tutorial is over for good; the tutorial's battle runs for
    /// TutorialBattleTime, and DlgTutorial closes 3 s later.
    /// </summary>
    class BattleReadyTutorial : GuideTutorial
    {
        public BattleReadyTutorial() : base(63)
        {
        }

        public override void OnEnter()
        {
            base.OnEnter();
            Singleton<ItemManager>.singleton.IsAllowUpdateItem = true;
            Singleton<UserDataCenter>.singleton.BaseData.isTutorialFinish = true;
            Singleton<TutorialManager>.singleton.IsTutorialState = false;
            Singleton<PlayerRole>.singleton.GameStart(Singleton<Config.ConfigManager>.singleton.MyConfigData.TutorialBattleTime);
        }
    }
}
