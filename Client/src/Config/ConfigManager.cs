/*
 * Reads config/config.xml into a single ConfigData owned by the singleton and exposes its values
 * through one-line getters. Init must run before the getters return file values: it reads the XML,
 * asks ItemManager to load its config, then logs. LoadXml can also be called directly with another
 * path. It reuses the same ConfigData, so a second file overlays the first rather than replacing
 * it.
 */
using System;
using System.Xml;
using Client.Item;
using Common;
using UnityEngine;
using Utility;
using Client.Data;
using UnityAssetEx.Export;
using Utility.Export;

namespace Config
{
    /// <summary>
    /// Process-wide holder of the single ConfigData loaded from config/config.xml, with one getter
    /// per tuning value.
    /// </summary>
    class ConfigManager : Singleton<ConfigManager>
    {
        /// <summary>
        /// Returns the live instance, not a copy, so setting its properties changes what every
        /// getter below returns.
        /// </summary>
        public ConfigData MyConfigData
        {
            get
            {
                return m_ConfigData;
            }
        }

        /// <summary>
        /// The XML is loaded before the item config so that tuning values are in place when the
        /// item config loads.
        /// </summary>
        public void Init()
        {
            LoadXml("config/config.xml");
            // LoadXml reports failures only through the log, so this line runs even when the
            // config failed to load.
            ItemManager.singleton.LoadConfig();
            // Logged whether or not the XML actually loaded.
            XLog.Log.Debug("=====configData Init success=========");
        }

        /// <summary>
        /// Loads every Config element under Root into the same ConfigData. Later elements override
        /// values set by earlier ones. Any failure is logged and swallowed, so values loaded before
        /// the failure remain.
        /// </summary>
        public void LoadXml(string strConfigFile)
        {
            // An empty path returns before any file access, leaving the current ConfigData
            // unchanged.
            if (string.IsNullOrEmpty(strConfigFile))
            {
                m_log.Error("LoadXml:string.IsNullOrEmpty(strConfigFile) == true");
                return;
            }
            try
            {
                XmlDocument xDoc = new XmlDocument();
                // With no resolver, external DTDs and entities in the file are not fetched.
                xDoc.XmlResolver = null;
                // The resolved path is logged before opening, so a missing or misplaced file can
                // be traced from the log.
                m_log.Debug(ResourceManager.GetFullPath(strConfigFile, false));
                // The using block disposes the stream even when Load throws on malformed XML; that
                // exception then reaches the catch below.
                using (var stream = CustomFileReader.OpenFile(ResourceManager.GetFullPath(strConfigFile, false)))
                    xDoc.Load(stream);
                // This XPath matches only a top-level element named exactly Root; unlike the tag
                // names inside Config, case matters here, so "root" yields null and the error
                // below.
                var root = xDoc.SelectSingleNode("Root");
                if (null == root)
                {
                    m_log.Error("null == root");
                    return;
                }
                // SelectNodes returns an empty list rather than null when nothing matches, so a
                // file with no Config elements loads nothing and logs no error.
                var nodeList = root.SelectNodes("Config");
                if (null == nodeList)
                {
                    m_log.Error("null == nodeList");
                    return;
                }
                // Elements are applied in document order to the same instance; Load's return value
                // is not checked.
                foreach (XmlNode xn in nodeList)
                {
                    m_ConfigData.Load(xn);
                }
            }
            catch (Exception exp)
            {
                m_log.Error(exp.ToString());
            }
        }

        /// <summary>
        /// Returns the total number of AI players.
        /// </summary>
        public uint GetTotalCount()
        {
            // Getters read m_ConfigData on every call, so values loaded by a later LoadXml show up
            // on the next call with no cache to refresh.
            return m_ConfigData.PlayerAICount;
        }

        public uint SimplePlayerAICount()
        {
            return m_ConfigData.SimplePlayerAICount;
        }

        public uint GetLanguage()
        {
            return m_ConfigData.Language;
        }

        public float GetItemSpeed()
        {
            return m_ConfigData.ItemSpeed;
        }

        public int GetItemHP()
        {
            return m_ConfigData.ItemHP;
        }

        public int GetGameTime()
        {
            return m_ConfigData.GameTime;
        }

        public int GetJungleSpeed()
        {
            return m_ConfigData.JungleSpeed;
        }

        public int GetRandomItemStartIndex()
        {
            return m_ConfigData.RandomItemStartIndex;
        }

        public int GetInitRadius()
        {
            return m_ConfigData.InitRadius;
        }

        public int GetCoinItemCount()
        {
            return m_ConfigData.CoinItemCount;
        }

        public int GetMoveCoinItemCount()
        {
            return m_ConfigData.MoveCoinItemCount;
        }

        public float GetMoveCoinSpeed()
        {
            return m_ConfigData.MoveCoinItemSpeed;
        }

        public int GetRandomItemCount()
        {
            return m_ConfigData.RandomItemCount;
        }

        public int GetDeadRange()
        {
            return m_ConfigData.DeadRange;
        }

        public int GetSearchRange()
        {
            return m_ConfigData.SearchRange;
        }

        public int GetSearchDuration()
        {
            return m_ConfigData.SearchDuration;
        }

        public float GetProtectTime()
        {
            return m_ConfigData.ProtectTime;
        }

        public float GetAnimSpeedFactor()
        {
            return m_ConfigData.AnimSpeedFactor;
        }
        public int GetSpeedSkillValue()
        {
            return m_ConfigData.SpeedSkillValue;
        }
        public int GetSpeedSkillDuration()
        {
            return m_ConfigData.SpeedSkillDuration;
        }
        public int GetSpeedSkillCooldown()
        {
            return m_ConfigData.SpeedSkillCooldown;
        }

        public int GetAIWarningRange()
        {
            return m_ConfigData.AIWarningRange;
        }

        public float GetAIWarningDuration()
        {
            return m_ConfigData.AIWarningDuration;
        }

        public float GetFlyDistance()
        {
            return m_ConfigData.FlyDistance;
        }

        public float GetFlyDuration()
        {
            return m_ConfigData.FlyDuration;
        }

        public float GetAfterFlyDuration()
        {
            return m_ConfigData.AfterFlyDuration;
        }

        public float GetStiffDuration()
        {
            return m_ConfigData.StiffDuration;
        }

        public float GetTurnDuration()
        {
            return m_ConfigData.TurnDuration;
        }    

        public float GetAttackTurnDuration()
        {
            return m_ConfigData.AttackTurnDuration;
        }


		
		public int GetControllerRange() {
            return m_ConfigData.ControllerRange;
        }

		public float GetMaxEnergyValue() {
            return m_ConfigData.MaxEnergyValue;
        }

		public float GetAddSpeedConsume() {
            return m_ConfigData.AddSpeedConsume;
        }

		public float GetInitAddedSpeed() {
            return m_ConfigData.InitAddedSpeed;
        }

		public float GetAddedSpeed() {
            return m_ConfigData.AddedSpeed;
        }

        public float GetRecoverAddSpeedValue()
        {
            return m_ConfigData.RecoverAddSpeedValue;
        }



		public float GetDoubleKillDuration() {
		    return m_ConfigData.DoubleKillDuration;
	    }

		public float GetTripleKillDuration() {
		    return m_ConfigData.TripleKillDuration;
	    }

		public float GetMutilKillDuration() {
		    return m_ConfigData.MutilKillDuration;
	    }

        public string GetWinNameColor()
        {
            // Returns the raw color text, or null if the tag was absent.
            return m_ConfigData.winNameColor;
        }

        public string GetDeathNameColor()
        {
            return m_ConfigData.deathNameColor;
        }

        public float GetSelfMapIconSize()
        {
            return m_ConfigData.SelfMapIconSize;
        }

        public float GetOtherMapIconSize()
        {
            return m_ConfigData.OtherMapIconSize;
        }

        public float GetEnemyMapIconSize()
        {
            return m_ConfigData.EnemyMapIconSize;
        }

        public float GetRotatingDistance()
        {
            return m_ConfigData.RotatingDistance;
        }

		public float GetDropGoldRatio()
        {
            return m_ConfigData.DropGoldRatio;
        }

		public float GetDropGoldRange() 
        {
            return m_ConfigData.DropGoldRange;
        }

		public float GetDropGoldSpeed() 
        {
            return m_ConfigData.DropGoldSpeed;
        }

		public float GetDropGoldHigh() 
        {
            return m_ConfigData.DropGoldHigh;
        }

		public int GetDropGolddenominator()
		{
		    return m_ConfigData.DropGolddenominator;
		}

		public float GetDropGoldMinScale()
		{
		    return m_ConfigData.DropGoldMinScale;
		}

		public float GetDropGoldMaxScale()
		{
		    return m_ConfigData.DropGoldMaxScale;
		}


        public int GetADCoin()
        {
            // ADCoin is the one ad-coin value with a getter here; the others are reached through
            // MyConfigData.
            return m_ConfigData.ADCoin;
        }


        /// <summary>
        /// Created up front, so getters return default values (0, null) if the load fails or was
        /// never run.
        /// </summary>
        private ConfigData m_ConfigData = new ConfigData();
        private IXLog m_log = XLog.GetLog<ConfigManager>();
    }
}
