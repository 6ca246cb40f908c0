/*
 * Loads a pool of nicknames from a language-specific config text file, one name per line, and
 * hands them out at random. Init picks the simplified-Chinese or the English file by asking
 * LanguageManager, so the language must be configured first. ReadFile appends the file's lines to
 * the shared list. GetRandomName removes each name it returns, so the pool shrinks until it yields
 * empty strings.
 */
using System.Collections.Generic;
using UnityEngine;
using Utility;
using Common;
using System.IO;
using Client.GameMain;

namespace Client.Data
{
    class NameConfigMgr : Singleton<NameConfigMgr>
    {
        #region 属性
        /// <summary>
        /// 随机昵称列表
        /// </summary>
        public List<string> ListName { get { return m_listNames; } }
        #endregion

        public bool Init()
        {            
            string filePath = "";

            // Every language other than simplified Chinese uses the English file.
            if (LanguageManager.singleton.IsChineseSimpleContext())
            {
                filePath = UnityAssetEx.Export.ResourceManager.GetFullPath("config/names_cn.txt", false);
            }
            else
            {
                filePath = UnityAssetEx.Export.ResourceManager.GetFullPath("config/names_en.txt", false);
            }

            // This is logged before the file is read, so it appears even when ReadFile fails.
            XLog.Log.Debug("=====NameConfigMgr Init success=========");
            return ReadFile(filePath);
        }

        public string GetRandomName()
        {
            if (m_listNames.Count <= 0)
            {
                return string.Empty;
            }
            // The integer Random.Range excludes the maximum, so index lies in 0..Count-1.
            int index = Random.Range(0, m_listNames.Count);
            string name = m_listNames[index];
            // Remove deletes the first equal entry. A name listed twice in the file can therefore
            // be returned twice.
            m_listNames.Remove(name);
            return name;
        }

        /// <summary>
        /// Appends to the current list, so reading twice doubles the names. Blank lines are skipped
        /// after Trim.
        /// </summary>
        public bool ReadFile(string file)
        {
            bool result = true;
            try
            {
                // Any exception from opening or reading is logged and turns the result into false.
                // Names added before the failure stay in the list.
                using (Stream stream = CustomFileReader.OpenFile(file))
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        string textLine = null;
                        while ((textLine = sr.ReadLine()) != null)
                        {
                            textLine = textLine.Trim();                     
                            if (textLine.Length > 0)
                                m_listNames.Add(textLine);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                XLog.Log.Fatal(e.ToString());
                result = false;
            }
            return result;
        }

        #region 属性

        private List<string> m_listNames = new List<string>();
        #endregion
    }
}
