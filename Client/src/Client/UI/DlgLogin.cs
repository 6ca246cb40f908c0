/*
 * Drives the login panel. Init fills the name box with a random name and logs behaviour code 2,
 * and RegisterEvent wires the play, appraise, sound and name-input controls to the private
 * handlers. Pressing play takes the typed name, or a fixed default when the box is empty. It
 * stores the name on the role and the login manager, starts a single-mode load of the first battle
 * scene and switches the state machine to battle. The sound checkbox maps straight onto the audio
 * mute flag.
 */
using Client.Data;
using Client.GameMain;
using Client.Player;
using Client.Scene;
using Client.UI.UICommon;
using Common;
using norleTia.Audio;
using norleTia.Platform;
using UnityEngine;

namespace Client.UI
{
    public class DlgLogin
        : DlgBase<DlgLogin, DlgLoginBehaviour>
    {
        #region 属性
        /// <summary>
        /// 资源名，不包括路径
        /// </summary>
        public override string fileName
        {
            get { return "DlgLogin"; }
        }

        /// <summary>
        /// 表示对话框的类型
        /// </summary>
        public override uint Type
        {
            get
            {
                return (uint)UIType.Panel;
            }
        }

        #endregion
        #region 方法
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // Only prefills the box; OnButtonPlayClick reads whatever text is in it at click time,
            // so the player can overwrite this name.
            uiBehaviour.m_Input_Name.SetText(Singleton<NameConfigMgr>.singleton.GetRandomName());
            Singleton<PluginToolWrapper>.singleton.LogBehaviour(2);
        }


        /// <summary>
        /// 重置
        /// </summary>
        public override void Reset()
        {
        }
        /// <summary>
        /// 注册界面上的事件
        /// </summary>
        public override void RegisterEvent()
        {
            // Each handler returns true; these calls read controls from uiBehaviour, so they need
            // the behaviour to be loaded first.
            uiBehaviour.m_Button_Play.RegisterClickEventHandler(OnButtonPlayClick);
            uiBehaviour.m_Button_Appraise.RegisterClickEventHandler(OnButtonAppraiseClick);
            uiBehaviour.m_Checkbox_Sound.RegisterOnCheckEventHandler(OnCheckboxSoundCheck);
            uiBehaviour.m_Input_Name.RegisterClickEventHandler(OnInputClick);
        }

        /// <summary>
        /// 开始游戏
        /// </summary>
        private bool OnButtonPlayClick(IXUIObject uiObject)
        {
            var name = uiBehaviour.m_Input_Name.GetText();
            // Both null and empty text fall back to the fixed default, so the role and the login
            // manager never receive an empty name.
            if (string.IsNullOrEmpty(name))
            {
                name = "It\'s me";
            }

            // The name is set and saved before the state change: leaving the main state hands the
            // role the saved name. The battle state waits for its scene to load.
            Singleton<PlayerRole>.singleton.Name = name;
            Singleton<LoginManager>.singleton.SetPlayerName(name);
            Singleton<GameSceneManager>.singleton.LoadScene(EnumScene.BattleLevel1, UnityEngine.SceneManagement.LoadSceneMode.Single);
            GameStateMachine.GetInstance().ChangeState(EnumStateType.GameStateBattle);
            Singleton<PluginToolWrapper>.singleton.LogBehaviour(4);
            return true;
        }

        /// <summary>
        /// 点评
        /// </summary>
        private bool OnButtonAppraiseClick(IXUIObject uiObject)
        {
            Singleton<PluginToolWrapper>.singleton.AppraiseInStore();
            return true;
        }

        private bool OnCheckboxSoundCheck(IXUICheckBox uiCheckbox)
        {
            // Checked means muted: a checked box sets IsMuted to true, and an unchecked box
            // unmutes.
            Singleton<AudioManager>.singleton.IsMuted = uiCheckbox.bChecked;
            return true;
        }

        private bool OnInputClick(IXUIObject uiObject)
        {
            // Clicking the name box only logs a behaviour event; it does not change the text.
            Singleton<PluginToolWrapper>.singleton.LogBehaviour(3);
            return true;
        }
        #endregion
    }
}
