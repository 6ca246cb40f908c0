/*
 * Quit confirmation whose wording and Yes action depend on the current GameStateMachine state. In
 * the main state Yes quits the application. In the battle or tutorial state Yes returns to the
 * main state. No closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Client.UI.UICommon;
using Client.GameMain;

namespace Client.UI
{
    public class DlgQuit : DlgBase<DlgQuit, DlgQuitBehaviour>
    {
        public override string fileName
        {
            get { return "DlgQuit"; }
        }

        public override void Init()
        {
        }

        public override void Reset()
        {
        }
        /// <summary>
        /// Overrides the base layer value with -5.
        /// </summary>
        public override int layer
        {
            get
            {
                return -5;
            }
        }
        public override void RegisterEvent()
        {
            uiBehaviour.m_Button_No.RegisterClickEventHandler(OnButton_NoClickHandler);
            uiBehaviour.m_Button_Yes.RegisterClickEventHandler(OnButton_YesClickHandler);
        }
        protected override void OnShow()
        {
            base.OnShow();
            uiBehaviour.m_Label_Yes.SetText(LanguageManager.singleton.GetLabelById(109));  //"Yes   ＞";
            uiBehaviour.m_Label_No.SetText(LanguageManager.singleton.GetLabelById(107));   //"No   ＞";
            // Any state without a case here leaves the tip label with whatever text it last held.
            switch (GameStateMachine.GetInstance().CurrentState)
            {
                case (EnumStateType.GameStateMain):
                    {
                        uiBehaviour.m_Label_QuitTip.SetText(LanguageManager.singleton.GetLabelById(108));//"Are you sure to leave the game?";
                        break;
                    }
                case (EnumStateType.GameStateBattle):
                    {
                        uiBehaviour.m_Label_QuitTip.SetText(LanguageManager.singleton.GetLabelById(105));//"The match is not over,do you want to leave?";
                        break;
                    }
                // The tutorial uses the same unfinished-match text, label 105, as battle.
                case (EnumStateType.GameStateTutorial):
                    {
                        uiBehaviour.m_Label_QuitTip.SetText(LanguageManager.singleton.GetLabelById(105));//"The match is not over,do you want to leave?";
                        break;
                    }
            }
        }
        private bool OnButton_NoClickHandler(IXUIObject uiObject)
        {
            SetVisible(false);
            return true;
        }
        private bool OnButton_YesClickHandler(IXUIObject uiObject)
        {
            // Hiding happens before the state switch, so in a state with no case below, Yes
            // behaves exactly like No.
            SetVisible(false);
            switch (GameStateMachine.GetInstance().CurrentState)
            {
                case (EnumStateType.GameStateMain):
                    {
                        Application.Quit();
                        break;
                    }
                case (EnumStateType.GameStateBattle):
                    {
                        GameStateMachine.GetInstance().ChangeState(EnumStateType.GameStateMain);
                        break;
                    }
                case (EnumStateType.GameStateTutorial):
                    {
                        GameStateMachine.GetInstance().ChangeState(EnumStateType.GameStateMain);
                        break;
                    }
            }
            return true;
        }
    }
}
