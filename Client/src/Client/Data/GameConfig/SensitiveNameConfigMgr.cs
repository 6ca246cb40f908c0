/*
 * Loads a list of banned name words from a text file, one per line, and answers whether a name
 * equals or contains any of them. Init builds the config path and passes it to ReadFile. ReadFile
 * appends to the list without clearing it, so a second load duplicates entries. Both lookups read
 * that same list and return false until a load has added something.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Client.Common;
using Common;

using System.IO;
using UnityAssetEx.Export;
using Utility.Export;


namespace Client.Data.GameConfig
{
    class SensitiveNameConfigMgr : Singleton<SensitiveNameConfigMgr>
    {
        private List<String> m_listNames = new List<string>();
        public List<String> ListName
        {
            get { return m_listNames; }
        }        

        public bool Init()
        {
            string path = ResourceManager.GetFullPath("config/sensitivenames.txt", false);
            return ReadFile(path);
        }

        public bool ReadFile(string file)
        {
            bool ret = true;
            try
            {
                using (Stream data = CustomFileReader.OpenFile(file))
                {
                    using (StreamReader reader = new StreamReader(data))
                    {
                        string line = null;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Lines are trimmed and blank ones skipped; an empty entry would make
                            // IsContainSensitiveName match any name, since IndexOf("") is 0.
                            line = line.Trim();
                            if (line.Length > 0)
                                m_listNames.Add(line);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any open or read failure is logged and reported as false; lines read before the
                // failure stay in the list.
                XLog.Log.Fatal(ex.ToString());
                ret = false;
            }
            return ret;
        }
        
        /// <summary>
        /// Matches the whole name against an entry exactly and case-sensitively, so a name that
        /// only contains a banned word is not caught here.
        /// </summary>
        public bool IsSensitiveName(string name)
        {
            if (m_listNames.Contains(name))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否包含敏感字符
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool IsContainSensitiveName(string name)
        {
            foreach (string strTemp in m_listNames)
            {
                // Substring test with culture-sensitive comparison; for example, entry "ab"
                // matches the name "xaby".
                if (name.IndexOf(strTemp) > -1)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
