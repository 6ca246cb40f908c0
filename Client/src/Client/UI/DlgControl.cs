/*
 * Drives the in-battle action buttons: a fire skill with an active phase and a cooldown phase, an
 * item button, and a hold-to-boost speed button. Pressing fire switches the player to the attack
 * state. Update then drains the duration bar and after it the cooldown bar, using m_bDuringSkill
 * and m_bIsCooldown to move through ready, active and cooldown. Holding the speed button starts
 * the player's added-speed skill. While it is held, Update tracks the finger nearest the fire
 * button, fires when that finger comes within 40 pixels, and keeps the stamina bars matched to the
 * remaining boost time; releasing the button stops the boost.
 */
namespace Client.UI
{
    using Tutorial;
    using Config;
    using Player;
    using UnityEngine;
    using Client.UI.UICommon;

    public class DlgControl : DlgBase<DlgControl, DlgControlBehaviour>
    {
        public override string fileName
        {
            get
            {
                return "DlgControl";
            }
        }
        
        public override int layer
        {
            get { return 0;}
        }

         /// <summary>
         /// Counts fire activations; only OnButtonFireClick increments it, and FireSkillCount lets
         /// other code read or reset it.
         /// </summary>
         private int m_nFireSkillCount = 0;
        private float m_lastStopChangeSpeedtime = 0;
        /// <summary>
        /// Time.time of the last accepted speed press, used to ignore presses less than 0.5 s
        /// apart; 0 means no press yet since the last showing.
        /// </summary>
        private float m_lastChangeSpeedtime = 0;
        /// <summary>
        /// True while the fire skill's duration bar drains; cleared when the bar empties and
        /// cooldown begins.
        /// </summary>
        private bool m_bDuringSkill = false;
        private bool m_bIsCooldown = false;
        /// <summary>
        /// True from an accepted speed press until release or a slide-to-fire; gates the touch
        /// tracking in Update.
        /// </summary>
        private bool m_bAddSpeedPressed = false;
        private GameObject m_SpriteStamina;

        private int m_nSpeedSkillValue = 100;
        /// <summary>
        /// These defaults are replaced from config in Init; the duration is the number of seconds
        /// Update takes to drain the fire skill's duration bar.
        /// </summary>
        private int m_nSpeedSkillDuration = 5;

        /// <summary>
        /// Fire button centre and tracked finger, both in screen pixels, recomputed every frame
        /// while the speed button is held.
        /// </summary>
        Vector2 m_enterFireButtonPos = Vector2.zero;
        Vector2 m_addSpeedFireTouchPos = Vector2.zero;

        /// <summary>
        /// 角色开火特效
        /// </summary>
        public void TriggerFireEffect(bool isVisible)
        {
            uiBehaviour.m_Sprite_chongping.SetVisible(isVisible);
        }
        
        public override void Init()
        {
            m_nSpeedSkillValue = ConfigManager.singleton.GetSpeedSkillValue();
            m_nSpeedSkillDuration = ConfigManager.singleton.GetSpeedSkillDuration();

            // Ready state: cooldown bar empty, duration bar full; Update and
            // ResetFireSkillCoolTime restore these same values.
            uiBehaviour.m_Progress_Cooldown.value = 0f;
            uiBehaviour.m_Progress_Duration.value = 1f;
            uiBehaviour.m_Progress_Stamina.SetVisible(false);
            
            // A child named Sprite_Stamina must exist under the dialog, or the gameObject access
            // throws.
            m_SpriteStamina = uiBehaviour.CachedTransform.FindChild("Sprite_Stamina").gameObject;
            m_SpriteStamina.SetActive(false);
            TriggerFireEffect(false);
        }

        public void SetFireSkillVisible(bool isVisible)
        {
            uiBehaviour.m_Button_Fire.SetVisible(isVisible);
            uiBehaviour.m_Progress_Cooldown.SetVisible(isVisible);
            uiBehaviour.m_Progress_Duration.SetVisible(isVisible);
            uiBehaviour.m_Sprite_NextType.SetVisible(isVisible);
        }

        public void ResetFireSkillCoolTime()
        {
            // Ends any cooldown at once; m_bDuringSkill is left as it is, so an active skill keeps
            // draining from a full bar.
            m_bIsCooldown = false;

            uiBehaviour.m_Progress_Cooldown.value = 0f;
            uiBehaviour.m_Progress_Duration.value = 1f;
        }

        public override void Reset()
        {
        }

        public override void RegisterEvent()
        {
            uiBehaviour.m_Button_Fire.RegisterPressDownEventHandler(OnButtonFireClick);
            uiBehaviour.m_Button_Item.RegisterClickEventHandler(OnButtonUseItemClick);
            uiBehaviour.m_Button_ChangeSpeed.RegisterPressDownEventHandler(OnButtonChangeSpeed);
            uiBehaviour.m_Button_ChangeSpeed.RegisterPressUpEventHandler(OnButtonStopChangeSpeed);
        }

        protected override void OnShow()
        {
            // Clearing the timestamps lets the first speed press after showing pass the 0.5 s
            // check.
            m_lastStopChangeSpeedtime = 0;
            m_lastChangeSpeedtime = 0;
            
            base.OnShow();
            uiBehaviour.m_Sprite_ChangeSpeed.SetVisible(true);
            uiBehaviour.m_Sprite_ChangeSpeedStop.SetVisible(false);
            RefreshNextTypeTip();
            RefreshItem();
            
            // The item button is hidden on the first battle level and shown in every other scene.
            if (Scene.GameSceneManager.singleton.SceneIndex == (int)Scene.EnumScene.BattleLevel1)
            {
                uiBehaviour.m_Button_Item.SetVisible(false);
            }
            else
            {
                uiBehaviour.m_Button_Item.SetVisible(true);
            }
        }

        public void RefreshItem()
        {
            if (PlayerRole.singleton.PlayerBase.CurrentItem != null)
            {
                uiBehaviour.m_Sprite_Item.SetVisible(true);
                uiBehaviour.m_Label_ItemDesc.SetVisible(true);
                uiBehaviour.m_Sprite_Item.SetSprite(PlayerRole.singleton.PlayerBase.CurrentItem.Icon);
                uiBehaviour.m_Label_ItemDesc.SetText(GameMain.LanguageManager.singleton.GetLabelById(PlayerRole.singleton.PlayerBase.CurrentItem.StringId));
            }
            else
            {
                uiBehaviour.m_Sprite_Item.SetVisible(false);
                uiBehaviour.m_Label_ItemDesc.SetVisible(false);
            }
        }

        public void RefreshNextTypeTip()
        {
            // The sprite name is the NextType value's ToString, so the atlas needs a sprite named
            // after each enum member.
            uiBehaviour.m_Sprite_NextType.SetSprite(PlayerRole.singleton.PlayerBase.NextType.ToString());
        }

        public void RefreshNextTypeRuleTip()
        {
            // The rule tip is refreshed only in the player's first battle and only while it is
            // open.
            if(Data.User.UserDataCenter.singleton.BattleData.isFristBattle)
            {
                if (DlgRuleTip.singleton.IsVisible())
                    DlgRuleTip.singleton.Refresh();
            }
        }

        protected override void OnRefresh()
        {
            base.OnRefresh();
            RefreshNextTypeTip();
        }

        public override void Update()
        {
            base.Update();

            // Active phase: with a 5 s duration at 60 fps, each frame subtracts about 0.0033, so
            // the bar empties after 5 s. Comparing with Epsilon catches a value that overshoots
            // below 0; cooldown then starts from a full bar.
            if (m_bDuringSkill && !m_bIsCooldown)
            {
                uiBehaviour.m_Progress_Duration.value -= Time.deltaTime / m_nSpeedSkillDuration;
                if (uiBehaviour.m_Progress_Duration.value <= Mathf.Epsilon)
                {
                    m_bIsCooldown = true;
                    m_bDuringSkill = false;
                    uiBehaviour.m_Progress_Cooldown.value = 1f;
                }
            }
            // This block also runs in the frame the active phase ends, so cooldown loses its first
            // step in that same frame. When it finishes, both bars return to the ready state.
            if (m_bIsCooldown)
            {
                uiBehaviour.m_Progress_Cooldown.value -= Time.deltaTime / PlayerRole.singleton.PlayerBase.FireSkillCooldown;
                if (uiBehaviour.m_Progress_Cooldown.value <= Mathf.Epsilon)
                {
                    m_bIsCooldown = false;
                    uiBehaviour.m_Progress_Cooldown.value = 0f;
                    uiBehaviour.m_Progress_Duration.value = 1f;
                }
            }
            if (m_bAddSpeedPressed)
            {
                // The position is reset every frame, so with no touch it stays at the screen
                // origin and a stale touch position is never reused.
                m_addSpeedFireTouchPos = Vector2.zero;
                m_enterFireButtonPos.x = UIManager.singleton.UICamera.WorldToScreenPoint(uiBehaviour.m_Button_Fire.CachedTransform.position).x;
                m_enterFireButtonPos.y = UIManager.singleton.UICamera.WorldToScreenPoint(uiBehaviour.m_Button_Fire.CachedTransform.position).y;
                if (Application.platform != RuntimePlatform.WindowsEditor)
                {
                    if (Input.touchCount > 1)
                    {
                        // With two or more touches only the first two are compared; the one nearer
                        // the fire button is taken as the sliding finger, and a tie picks touch 0.
                        if (Vector2.Distance(m_enterFireButtonPos, Input.GetTouch(0).position) >
                            Vector2.Distance(m_enterFireButtonPos, Input.GetTouch(1).position))
                        {
                            m_addSpeedFireTouchPos = Input.GetTouch(1).position;
                        }
                        else
                        {
                            m_addSpeedFireTouchPos = Input.GetTouch(0).position;
                        }
                    }
                    else if (Input.touchCount == 1)
                    {
                        m_addSpeedFireTouchPos = Input.GetTouch(0).position;
                    }
                }
                //特殊处理，Unity编辑器下的手指触发操作，界面上不好实现，用鼠标触发
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    m_addSpeedFireTouchPos = Input.mousePosition;
                }
                if (!Tutorial.TutorialManager.singleton.IsTutorialState)
                {
                    // Coming within 40 screen pixels of the fire button counts as sliding onto it.
                    // The skill fires once and the flag is cleared, which stops this block's
                    // tracking and stamina updates; the boost itself keeps running until release.
                    if (Vector2.Distance(m_addSpeedFireTouchPos, m_enterFireButtonPos) < 40f)
                    {
                        OnButtonFireClick(null);
                        m_bAddSpeedPressed = false;
                    }
                }
                // When the boost time runs out, the stamina widgets hide even though the button is
                // still held.
                if (PlayerRole.singleton.PlayerBase.AddedSpeedSkillTime <= 0f)
                {
                    uiBehaviour.m_Progress_Stamina.SetVisible(false);
                    m_SpriteStamina.SetActive(false);
                }
                else
                    uiBehaviour.m_Progress_Stamina.value = PlayerRole.singleton.PlayerBase.AddedSpeedSkillTime;
            }

            // The bar on the button follows the boost time every frame, whether or not the button
            // is held.
            uiBehaviour.m_Progress_Stamina_On_Button.value = PlayerRole.singleton.PlayerBase.AddedSpeedSkillTime;
        }

        public void TriggerFire()
        {
            OnButtonFireClick(null);
        }

        public void TriggerUseItem()
        {
            OnButtonUseItemClick(null);
        }

        bool OnButtonFireClick(IXUIObject uiObject)
        {
            // Every branch returns true. A dead player is ignored; during the active or cooldown
            // phase only a tip is shown.
            if (PlayerRole.singleton.IsDead)
            {
                return true;
            }
            else if (m_bDuringSkill || m_bIsCooldown)
            {
                DlgKillShow.singleton.ShowFireSkillTip();
                return true;
            }
            else
            {
                // Starts the active phase; Update then drains the duration bar.
                m_nFireSkillCount++;
                PlayerRole.singleton.PlayerBase.ChangeState(EnumState.eState_Attack);
                m_bDuringSkill = true;
                return true;
            }
        }

        public int FireSkillCount
        {
            set
            {
                m_nFireSkillCount = value;
            }
            get
            {
                return m_nFireSkillCount;
            }
        }

        bool OnButtonUseItemClick(IXUIObject uiObject)
        {
            // An item is used only when a nearest player exists; after use, RefreshItem updates
            // the icon and text, hiding them if no item remains.
            if (PlayerRole.singleton.IsHaveNearestPlayer() == false)
            {
                DlgKillShow.singleton.ShowUnUseItemTip();
                return true;
           }
            else
            {
                PlayerRole.singleton.PlayerBase.UseItem();
                RefreshItem();
                return true;
            }
        }

        public bool OnButtonChangeSpeed(IXUIObject uiObject)
        {
            // Presses less than 0.5 s after the last accepted one are ignored: after a press at
            // 10.0 s, one at 10.3 s is dropped and one at 10.6 s goes through. A dropped press is
            // still followed by the release handler, which stops the boost.
            if (m_lastChangeSpeedtime != 0)
            {
                if (Time.time - m_lastChangeSpeedtime < 0.5)
                {
                    return true;
                }
            }
            
            m_bAddSpeedPressed = true;
            
            uiBehaviour.m_Sprite_ChangeSpeed.SetVisible(false);
            uiBehaviour.m_Sprite_ChangeSpeedStop.SetVisible(true);
            PlayerRole.singleton.PlayerBase.StartAddedSpeedSkill();
            uiBehaviour.m_Progress_Stamina.SetVisible(true);
            m_SpriteStamina.SetActive(true);
            
            m_lastChangeSpeedtime = Time.time;

            return true;
        }

        public bool OnButtonStopChangeSpeed(IXUIObject uiObject)
        {
            // Release undoes every step of the press, whether or not that press was accepted.
            m_bAddSpeedPressed = false;
            
            uiBehaviour.m_Sprite_ChangeSpeed.SetVisible(true);
            uiBehaviour.m_Sprite_ChangeSpeedStop.SetVisible(false);
            uiBehaviour.m_Progress_Stamina.SetVisible(false);
            m_SpriteStamina.SetActive(false);
            PlayerRole.singleton.PlayerBase.StopAddedSpeedSkill();
            
            return true;
        }

        public Vector3 GetControlCenterPos()
        {
            // Returns zero when the fire button is not bound, otherwise the button's world
            // position.
            if(uiBehaviour.m_Button_Fire==null)
            {
                return Vector3.zero;
            }
            return uiBehaviour.m_Button_Fire.CachedTransform.position;
        }

        public bool IsRoleFireSkillCoolDown()
        {
            // True in both the active and cooldown phases; false only when the skill is ready.
            if (m_bDuringSkill || m_bIsCooldown) return true;
            else
                return false;
        }
    }
}
