/*
 * Tip dialog with an optional reward-video route. When a video is ready it shows the Gain button
 * and moves OK to x -140. Otherwise it hides Gain and centres OK. Quit and OK both close the
 * dialog. Gain opens DlgADTips for the RewardVideoType_Release_High counter and closes this one.
 */
using UnityEngine;
using Client.UI.UICommon;
using Client.GameMain;
using Common;
using Client.Data;
using Client.Data.User;
using Client.Common;

namespace Client.UI
{
    public class DlgTips : DlgBase<DlgTips, DlgTipsBehaviour>
    {
        public override string fileName
        {
            get
            {
                return "DlgTips";
            }
        }
        public override void Init()
        {
        }
        protected override void OnShow()
        {
            if (norleTia.Platform.PluginToolWrapper.singleton.HeyzapSDK_IsRewardVideoAdReady())
            {
                uiBehaviour.m_Button_Gain.SetVisible(true);
                // OK takes its y and z from the Gain button. Only its x changes, to -140 here and
                // to 0 below.
                uiBehaviour.m_Button_OK.CachedTransform.localPosition = new Vector3(-140, uiBehaviour.m_Button_Gain.CachedTransform.localPosition.y, uiBehaviour.m_Button_Gain.CachedTransform.localPosition.z);
            }
            else
            {
                uiBehaviour.m_Button_Gain.SetVisible(false);
                uiBehaviour.m_Button_OK.CachedTransform.localPosition = new Vector3(0, uiBehaviour.m_Button_Gain.CachedTransform.localPosition.y, uiBehaviour.m_Button_Gain.CachedTransform.localPosition.z);
            }


            uiBehaviour.m_Label_Tips.SetText(Singleton<LanguageManager>.singleton.GetLabelById(96));
            uiBehaviour.m_Label_Gain.SetText(Singleton<LanguageManager>.singleton.GetLabelById(97));
            uiBehaviour.m_Label_OK.SetText(Singleton<LanguageManager>.singleton.GetLabelById(78));
        }
        public override void Reset()
        {
        }

        public override void RegisterEvent()
        {
            uiBehaviour.m_Button_Quit.RegisterClickEventHandler(OnButtonQuitClicked);
            // OK shares the quit handler, so both buttons simply close the dialog.
            uiBehaviour.m_Button_OK.RegisterClickEventHandler(OnButtonQuitClicked);
            uiBehaviour.m_Button_Gain.RegisterClickEventHandler(OnButtonGainClicked);
        }

        bool OnButtonQuitClicked(IXUIObject uiObject)
        {
            SetVisible(false);
            return true;
        }

        bool OnButtonGainClicked(IXUIObject uiObject)
        {
            // The type is set before the dialog is shown, because DlgADTips reads it in OnShow to
            // display the remaining views.
            DlgBase<DlgADTips, DlgADTipsBehaviour>.singleton.SetType(RewardVideoType.RewardVideoType_Release_High);
            DlgBase<DlgADTips, DlgADTipsBehaviour>.singleton.SetVisible(true);
            SetVisible(false);
            return true;
        }
    }
}
