/*
 * Reads config/platform.xml and keeps the text of its AppleAppId and GameId elements for later
 * lookups through the read-only properties. Init loads the file and hands the document to
 * OnLoadFinishEventHandler. Any failure is logged as fatal and swallowed, so callers see empty
 * strings instead of an exception.
 */
using Client.Data;
using System;
using System.Xml;
using Common;
using Utility.Export;
using UnityAssetEx.Export;
using System.IO;

namespace Game.Data
{
    public class PlatformConfig : Singleton<PlatformConfig>
    {
        private string m_strAppleAppId = string.Empty;

        public string AppleAppId
        {
            get
            {
                return m_strAppleAppId;
            }
        }

        private string m_strGameId = string.Empty;

        public string GameId
        {
            get
            {
                return m_strGameId;
            }
        }

        private IXLog m_log = XLog.GetLog<PlatformConfig>();

        public void Init()
        {
            try
            {
                string strPath = "config/platform.xml";

                XmlDocument xml = new System.Xml.XmlDocument();

                // The using block disposes the stream once Load has finished, even if Load throws.
                using (Stream fs = CustomFileReader.OpenFile(
                    ResourceManager.GetFullPath(strPath, false)))
                    xml.Load(fs);

                OnLoadFinishEventHandler(xml);
            }
            catch (Exception ex)
            {
                m_log.Fatal(ex.ToString());
            }
        }

        private void OnLoadFinishEventHandler(XmlDocument xmlDoc)
        {
            if (null == xmlDoc)
                return;

            try
            {
                // If there is no Root element, rootNode is null and the loop throws; the catch
                // below logs it.
                XmlNode rootNode = xmlDoc.SelectSingleNode("Root");

                foreach (XmlNode node in rootNode.ChildNodes)
                {
                    // Names are compared in lower case, so AppleAppId matches appleappid. Other
                    // elements are skipped, and a repeated element overwrites the earlier value.
                    switch (node.Name.ToLower())
                    {
                        case "appleappid":
                            {
                                m_strAppleAppId = node.InnerText;
                                break;
                            }
                        case "gameid":
                            {
                                m_strGameId = node.InnerText;
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                m_log.Fatal(ex.ToString());
            }

        }
    }
}
