/*
 * Init reads the tables one after another, each through Load. Load builds the path, deserializes
 * the opened stream into the given manager, then lets the manager fix up its strings with the
 * shared StringFileReader. Each table has its own try/catch, so one failing table does not stop
 * the tables after it.
 */
using System;
using System.IO;
using Client.Data;
using Common;
using UnityAssetEx.Export;
using Utility.Export;

namespace Game.Data
{
    /// <summary>
    /// Loads every data table from data/&lt;table&gt;.txt into its manager's Instance. A table that
    /// fails to load is logged and keeps the rows it had.
    /// </summary>
    public class DataManager : Singleton<DataManager>
    {
        private IXLog m_log = XLog.GetLog<DataManager>();
        private StringFileReader m_stringReader = new StringFileReader();

        public void Init()
        {
            Load("item", DataItemManager.Instance);
            Load("level", DataLevelManager.Instance);
            Load("scene", DataSceneManager.Instance);
            Load("bornpoint", DataBornpointManager.Instance);
            Load("player", DataPlayerManager.Instance);
            Load("national", DataNationalManager.Instance);
            Load("effect", DataEffectManager.Instance);
            Load("goods", DataGoodsManager.Instance);
            Load("store", DataStoreManager.Instance);
            Load("string", DataStringManager.Instance);
            Load("avatar", DataAvatarManager.Instance);
            Load("ai", DataAiManager.Instance);
            Load("bonus", DataBonusManager.Instance);
            XLog.Log.Debug("=====DataManager Init success=========");
        }

        private void Load(string strTable, IDynamicData data)
        {
            string strPath = ResourceManager.GetFullPath("data/" + strTable + ".txt", false);
            try
            {
                // The stream is closed before CorrectString runs. A failure in opening,
                // deserializing or correcting is caught and logged together with the path.
                using (Stream stream = CustomFileReader.OpenFile(strPath))
                {
                    data.Deserialize(new DynamicPacket(stream));
                }
                data.CorrectString(m_stringReader);
            }
            catch (Exception ex)
            {
                m_log.Error(strPath + ": " + ex.ToString());
            }
        }
    }
}
