/*
 * Splash dialog that shows its Chinese text label only when LanguageManager.configLanguage is
 * ChineseSimplified.
 */
using Client.Game;
using Client.GameMain;
using Client.UI.UICommon;
using Common;
using UnityEngine;

namespace Client.UI
{
    public class DlgSplash : DlgBase<DlgSplash, DlgSplashBehaviour>
    {
        public override string fileName
        {
            get { return "DlgSplash"; }
        }

        public override void Init()
        {
        }

        public override void Reset()
        {
        }
        public override void RegisterEvent()
        {

        }
        protected override void OnShow()
        {
            // The label is hidden first, so any other language leaves it hidden even if a previous
            // show turned it on.
            uiBehaviour.m_Label_textCN.SetVisible(false);

            SystemLanguage language = Singleton<LanguageManager>.singleton.configLanguage;
            if (language != SystemLanguage.ChineseSimplified)
                return;
            uiBehaviour.m_Label_textCN.SetVisible(true);
        }
    }
}
