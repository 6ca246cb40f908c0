/*
 * Chooses the UI language at startup and resolves localized strings by id or by description from
 * the DataString table. Init reads the OS language on Android and the Windows and macOS editors,
 * and a plugin-supplied code on iOS. Other platforms keep the English default. configLanguage can
 * also be set directly. Both lookups return the Chinese, Taiwan or English column of the matched
 * row, and IsChineseSimpleContext lets other code choose language-specific resources.
 */
using UnityEngine;
using Client.Data;
using Utility.Export;
using Utility;
using Common;
using norleTia.Platform;

namespace Client.GameMain
{
    class LanguageManager : Singleton<LanguageManager>
    {
        private IXLog m_log = XLog.GetLog<LanguageManager>();
        /// <summary>
        /// Stays English unless Init or the setter changes it.
        /// </summary>
        private SystemLanguage m_configLanguage = SystemLanguage.English;

        public SystemLanguage configLanguage
        {
            get { return this.m_configLanguage; }
            set { this.m_configLanguage = value; }
        }

        public void Init()
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor
                || Application.platform == RuntimePlatform.OSXEditor)
            {
                // Any SystemLanguage value can land here. Values other than the two Chinese
                // variants fall back to English text in the lookups below.
                m_configLanguage = Application.systemLanguage;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                int langeType = Singleton<PluginToolWrapper>.singleton.IOSPhoneInfo_GetLanguageType();
                // Codes other than 1, 2 and 3 leave the current value unchanged.
                switch (langeType)
                {
                    case 1: //简体中文
                        m_configLanguage = SystemLanguage.ChineseSimplified;
                        break;
                    case 2: //台湾
                        m_configLanguage = SystemLanguage.ChineseTraditional;
                        break;
                    case 3: //English
                        m_configLanguage = SystemLanguage.English;
                        break;
                }
            }
            XLog.Log.Debug("=====LanguageManager Init success=========");
        }

        /// <summary>
        /// 判断当前语言为中文简体
        /// </summary>
        public bool IsChineseSimpleContext()
        {
            bool result = false;
            if (configLanguage == SystemLanguage.ChineseSimplified)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 通过id返回多语言切换
        /// </summary>
        public string GetLabelById(int labelId)
        {
            global::Game.DataString data = global::Game.DataStringManager.Instance.GetDataById(labelId);
            if (data == null)
            {
                // A missing id is logged and yields an empty string, so the label shows blank.
                m_log.Error("标签ID: " + labelId + " 未填写。");
                return string.Empty;
            }

            // ChineseSimplified maps to the Chinese column and ChineseTraditional to the Taiwan
            // column. Every other language gets English; for example, a Japanese system language
            // returns data.English.
            switch (m_configLanguage)
            {
                case SystemLanguage.ChineseSimplified:
                    return data.Chinese;
                case SystemLanguage.ChineseTraditional:
                    return data.Taiwan;
                case SystemLanguage.English:
                    return data.English;
                default:
                    return data.English;
            }
        }

        /// <summary>
        /// Uses the same column choice as GetLabelById, but keys the row by its description text.
        /// </summary>
        public string GetLabelByDesc(string desc)
        {
            global::Game.DataString data = global::Game.DataStringManager.Instance.GetDataByDesc(desc);
            if (data == null)
            {
                m_log.Error("描述ID: " + desc + "内容 未填写。");
                return string.Empty;
            }

            switch (m_configLanguage)
            {
                case SystemLanguage.ChineseSimplified:
                    return data.Chinese;
                case SystemLanguage.ChineseTraditional:
                    return data.Taiwan;
                case SystemLanguage.English:
                    return data.English;
                default:
                    return data.English;
            }
        }
    }
}
