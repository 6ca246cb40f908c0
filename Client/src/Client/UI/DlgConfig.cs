/*
 * Language picker panel. OnShow labels the two buttons from the language table. Either button
 * writes its language to LanguageManager.configLanguage and hides the panel.
 */
using UnityEngine;
using System;
using Client.UI.UICommon;
using Client.GameMain;
using Common;

namespace Client.UI
{
    public class DlgConfig : DlgBase<DlgConfig, DlgConfigBehaviour>
    {
        public override string fileName
        {
            get
            {
                return "DlgConfig";
            }
        }
        public override void Init()
        {
        }
        public override void Reset()
        {
        }
        /// <summary>
        /// Reports UIType.Panel to the base class instead of the default type.
        /// </summary>
        public override uint Type
        {
            get
            {
                return (uint)UIType.Panel;
            }
        }

        public override void RegisterEvent()
        {
            uiBehaviour.m_Button_Chinese.RegisterClickEventHandler(OnButtonChineseClick);
            uiBehaviour.m_Button_English.RegisterClickEventHandler(OnButtonEnglishClick);
        }
        protected override void OnShow()
        {
            uiBehaviour.m_Label_Chinese.SetText(Singleton<LanguageManager>.singleton.GetLabelById(115));// "中文";
            uiBehaviour.m_Label_English.SetText(Singleton<LanguageManager>.singleton.GetLabelById(114));// "En";
        }

        bool OnButtonCloseClick(IXUIObject uiObject)
        {
            SetVisible(false);
            return true;
        }

        bool OnButtonChineseClick(IXUIObject uiObject)
        {
            // Only configLanguage changes here. DlgSplash reads the same property on show to
            // decide whether its Chinese text label appears.
            Singleton<LanguageManager>.singleton.configLanguage = SystemLanguage.ChineseSimplified;
            SetVisible(false);
            return true;
        }
        bool OnButtonEnglishClick(IXUIObject uiObject)
        {
            Singleton<LanguageManager>.singleton.configLanguage = SystemLanguage.English;
            SetVisible(false);
            return true;
        }
    }
}
