/*
 * Shows the tutorial start banner. Each opening sets localized texts, hides the continue prompt
 * and guide panel, disables the start button and reports a named event through PluginToolWrapper.
 * On the first opening only, a one-second coroutine then enables the button and shows the prompt.
 * Tapping the button hides the dialog; only on a first battle does it turn the tutorial flag on,
 * swap the start elements for the guide panel and change the game state to battle. Public methods
 * let callers set or hide the guide text, and StartTutorialBattle moves the tutorial to its ready
 * state before closing the dialog.
 */
using System.Collections;
using Common;
using Utility.Export;
using UnityEngine;
using Client.GameMain;
using Client.UI.UICommon;
using Client.Common;
using norleTia.Platform;
using Client.Data.User;
using Client.Tutorial;
namespace Client.UI
{
	public  class DlgTutorial:DlgBase<DlgTutorial,DlgTutorialBehaviour>
	{
		public override string fileName {
			get {
				return "DlgTutorial";
			}
		}
		IXLog m_log = XLog.GetLog<DlgTutorial>();
		bool m_bIsShowTapCotinueLabele =false;//是否已经显示了点击继续字样
		
		public override uint Type {
			get {
				return (uint) DialogType.Banner;
			}
		}
		
		public override void Init ()
		{

		}
		
		public override void Reset ()
		{
		}
		
		protected override void OnShow ()
		{
			base.OnShow();
            SetMutilLanguage();
			uiBehaviour.m_Label_continue.SetVisible (false);
			uiBehaviour.m_Button_StartTutorial.SetEnable(false);
			uiBehaviour.m_Sprite_GuideBG.SetVisible(false);
			uiBehaviour.m_Label_GuideContent.SetVisible(false);
			PluginToolWrapper.singleton.ToggleUMEvent ("t_method_open");
			// The flag is set when the coroutine starts and never cleared in this class, so only
			// the first OnShow schedules enabling the button and showing the prompt.
			if(m_bIsShowTapCotinueLabele==false)
			{
				GameBehaviour.Instance.StartCoroutine (DealyShowTapCotinueLabel());
			}

		}

		IEnumerator DealyShowTapCotinueLabel()
		{
			m_bIsShowTapCotinueLabele=true;
			yield return new WaitForSeconds(1);
			uiBehaviour.m_Button_StartTutorial.SetEnable(true);
		    uiBehaviour.m_Label_continue.SetVisible(true);
		}

		public override void RegisterEvent ()
		{
			uiBehaviour.m_Button_StartTutorial.RegisterClickEventHandler(StartTutorial);
		}

		bool StartTutorial(IXUIObject uiObject)
		{
			// The dialog hides first. When the battle data says this is not the first battle,
			// nothing else happens and the tap still counts as handled.
			SetVisible(false);
			if(UserDataCenter.singleton.BattleData.isFristBattle)
			{
				TutorialManager.singleton.IsTutorialState = true;
				uiBehaviour.m_Label_gesture.SetVisible(false);
				uiBehaviour.m_Label_left.SetVisible(false);
				uiBehaviour.m_Label_right.SetVisible(false);
				uiBehaviour.m_Sprite_left.SetVisible(false);
				uiBehaviour.m_Sprite_Right.SetVisible(false);
				uiBehaviour.m_Sprite_StartBg.SetVisible(false);
				uiBehaviour.m_Label_continue.SetVisible(false);
				uiBehaviour.m_Button_StartTutorial.SetVisible(false);
				uiBehaviour.m_Button_StartTutorial.SetEnable(false);
				// The guide panel flags are set while the dialog is hidden, so they take effect
				// once RefreshTopGuidContent shows the dialog again.
				uiBehaviour.m_Sprite_GuideBG.SetVisible(true);
				uiBehaviour.m_Label_GuideContent.SetVisible(true);
				PluginToolWrapper.singleton.ToggleUMEvent ("tTouchBG");
				StartPlayGame();
				return true;
			}
			else
			{
				return true;
			}
		}

		public bool StartTutorialBattle()
		{
			// The tutorial moves to BATTLE_READY and an event is reported, and the dialog stays up
			// until the coroutine below hides it.
			TutorialManager.singleton.ChangeTutorialState(EnumTutorialState.BATTLE_READY);
			PluginToolWrapper.singleton.ToggleUMEvent("tOkButton");
			GameBehaviour.Instance.StartCoroutine (DealyCloseTutorialPanel());
			return true;
		}

		/// <summary>
		/// 延迟3s关闭引导界面
		/// </summary>
		/// <returns>The cloes tutorial panel.</returns>
		IEnumerator DealyCloseTutorialPanel()
		{
			yield return new WaitForSeconds(3);
			SetVisible(false);
		}
		
		public void CloseTopGuidContent()
		{
			// Only the guide panel is hidden; the dialog itself stays visible.
			uiBehaviour.m_Sprite_GuideBG.SetVisible(false);
			uiBehaviour.m_Label_GuideContent.SetVisible(false);
		}

		public void RefreshTopGuidContent(string guidContent)
		{
			// The dialog is shown as well, so this works even after StartTutorial has hidden it.
			SetVisible(true);
			uiBehaviour.m_Sprite_GuideBG.SetVisible(true);
			uiBehaviour.m_Label_GuideContent.SetVisible(true);
			uiBehaviour.m_Label_GuideContent.SetText (guidContent);
		}
		//文字多语言
		private void SetMutilLanguage()
		{
			// This runs on every OnShow, and label id 43 feeds all three continue prompts.
			uiBehaviour.m_Label_continue.SetText(LanguageManager.singleton.GetLabelById(43));
			uiBehaviour.m_Label_modeContinue.SetText(LanguageManager.singleton.GetLabelById(43));
			uiBehaviour.m_Label_popContinue.SetText(LanguageManager.singleton.GetLabelById(43));

			uiBehaviour.m_Label_gesture.SetText(LanguageManager.singleton.GetLabelById(44));
			uiBehaviour.m_Label_left.SetText(LanguageManager.singleton.GetLabelById(45));
			uiBehaviour.m_Label_right.SetText(LanguageManager.singleton.GetLabelById(46));

			uiBehaviour.m_Label_popDesc.SetText(LanguageManager.singleton.GetLabelById(61));
			uiBehaviour.m_Label_modeDesc.SetText(LanguageManager.singleton.GetLabelById(62));
			uiBehaviour.m_Label_popEnemy.SetText(LanguageManager.singleton.GetLabelById(63));
		}

		void StartPlayGame()
		{
			GameStateMachine.GetInstance ().ChangeState (EnumStateType.GameStateBattle);
		}
	}
}
