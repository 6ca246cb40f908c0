// Stands for the phone SDK behind UnityPlugin.Export.IPluginTool. Files, device id, bundle id and
// version, and language are answered from this machine. Ads, analytics, share, store review,
// cross-promotion and ReplayKit are services not rebuilt here: an ad or share shown completes at
// once and queues the event the SDK's callback would (PluginTool.PushEvent), readiness answers
// ready once loaded, the rest is logged. Nothing here is billing.
using System.IO;
using UnityEngine;
using UnityPlugin.Export;

namespace UnityPlugin.Impl
{
    /// <summary>
    /// The component the host puts on GameBehaviour.m_transPluginToolRoot. The tool exists from
    /// construction, so it answers before this component's Awake.
    /// </summary>
    public class PluginToolImplManager : MonoBehaviour, IPluginToolImplManager
    {
        private PluginToolImpl m_pluginTool = new PluginToolImpl();

        public IPluginTool GetPluginTool()
        {
            return m_pluginTool;
        }
    }

    public class PluginToolImpl : IPluginTool
    {
        private const string DeviceIdKey = "PluginTool_DeviceId";

        private Utility.Export.IXLog m_log = XLog.GetLog<PluginToolImpl>();
        private bool m_bRewardVideoLoaded = false;
        private bool m_bInterstitialLoaded = false;
        private bool m_bHeyzapInterstitialLoaded = false;
        private bool m_bRewardedInterstitialLoaded = false;
        private bool m_bRecording = false;

        /// <summary>
        /// Loads every ad at start, as the SDK fetches them when it starts.
        /// </summary>
        public bool Init()
        {
            HeyzapSDK_LoadRewardVideoAd();
            HeyzapSDK_LoadInterstitialAd();
            PreloadInterstitial();
            LoadRewardedInterstitial();
            return true;
        }

        private string FullPath(string srcPath)
        {
            return Path.Combine(Application.streamingAssetsPath, srcPath);
        }

        public bool FileExist(string srcPath)
        {
            return File.Exists(FullPath(srcPath));
        }

        public byte[] OpenFile(string srcPath)
        {
            return File.ReadAllBytes(FullPath(srcPath));
        }

        public string GetResPath()
        {
            return Application.streamingAssetsPath;
        }

        /// <summary>
        /// Made once and kept in PlayerPrefs, so it stays the same across runs.
        /// </summary>
        public string GetDeviceId()
        {
            string strId = PlayerPrefs.GetString(DeviceIdKey, string.Empty);
            if (string.IsNullOrEmpty(strId))
            {
                // The "N" format gives 32 hex digits without hyphens; the id is random per machine
                // and is lost if PlayerPrefs is cleared, unlike a hardware device id.
                strId = System.Guid.NewGuid().ToString("N");
                PlayerPrefs.SetString(DeviceIdKey, strId);
                PlayerPrefs.Save();
            }
            return strId;
        }

        public string GetBundleId()
        {
            return typeof(PluginToolImpl).Assembly.GetName().Name;
        }

        public string GetBundleVersion()
        {
            // The assembly version prints as four dot-separated numbers, not the app's store
            // version string.
            return typeof(PluginToolImpl).Assembly.GetName().Version.ToString();
        }

        public int IOSPhoneInfo_GetLanguageType()
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                    return 1;
                case SystemLanguage.ChineseTraditional:
                    return 2;
                default:
                    return 3;
            }
        }

        public void PreloadInterstitial()
        {
            m_bInterstitialLoaded = true;
        }

        public bool HasPreloadedInterstitial()
        {
            return m_bInterstitialLoaded;
        }

        public void ShowInterstitial()
        {
            m_log.Debug("ShowInterstitial");
        }

        public void LoadRewardedInterstitial()
        {
            m_bRewardedInterstitialLoaded = true;
        }

        public bool IsIncentInterstitialReady()
        {
            return m_bRewardedInterstitialLoaded;
        }

        public void ShowRewardedInterstitial()
        {
            m_log.Debug("ShowRewardedInterstitial");
            PluginTool.Singleton.PushEvent(EnumPluginEventType.ePluginEventType_ViewRewardAdSuccess);
        }

        public void ShowSharePlatformList(string strImagePath)
        {
            m_log.Debug("ShowSharePlatformList:" + strImagePath);
            PluginTool.Singleton.PushEvent(EnumPluginEventType.ePluginEventType_ShareSuccess);
        }

        public void LogBehaviour(int nStepId)
        {
            m_log.Debug("LogBehaviour:" + nStepId);
        }

        public bool IsCrossAdPrepared()
        {
            return true;
        }

        public void ShowCrosssAdPage()
        {
            m_log.Debug("ShowCrosssAdPage");
        }

        public void ShowFacebookInvite()
        {
            m_log.Debug("ShowFacebookInvite");
        }

        public void ToggleUMEvent(string event_id)
        {
            m_log.Debug("ToggleUMEvent:" + event_id);
        }

        public void ToggleUMEvent(string event_id, int value)
        {
            m_log.Debug("ToggleUMEvent:" + event_id + "=" + value);
        }

        public void IntouchSDK_Login()
        {
            m_log.Debug("IntouchSDK_Login");
        }

        public void IntouchSDK_Exit()
        {
            m_log.Debug("IntouchSDK_Exit");
        }

        public void HeyzapSDK_Init(string publisher_id)
        {
            m_log.Debug("HeyzapSDK_Init:" + publisher_id);
        }

        public void HeyzapSDK_LoadRewardVideoAd()
        {
            m_bRewardVideoLoaded = true;
        }

        public bool HeyzapSDK_IsRewardVideoAdReady()
        {
            return m_bRewardVideoLoaded;
        }

        public void HeyzapSDK_ShowRewardVideoAd()
        {
            m_log.Debug("HeyzapSDK_ShowRewardVideoAd");
            PluginTool.Singleton.PushEvent(EnumPluginEventType.ePluginEventType_HeyzapSDKWatchRewardAdSuccess);
        }

        public void HeyzapSDK_LoadInterstitialAd()
        {
            m_bHeyzapInterstitialLoaded = true;
        }

        public bool HeyzapSDK_IsInterstitialAdReady()
        {
            return m_bHeyzapInterstitialLoaded;
        }

        public void HeyzapSDK_ShowInterstitialAd()
        {
            m_log.Debug("HeyzapSDK_ShowInterstitialAd");
            PluginTool.Singleton.PushEvent(EnumPluginEventType.ePluginEventType_HeyzapSDKHideAd);
        }

        public bool ReplayKit_IsSupport()
        {
            return true;
        }

        public void ReplayKit_StartRecord()
        {
            // Only sets the flag: no frames are captured, unlike ReplayKit, so
            // ReplayKit_ShowAndShareRecord has nothing to show and just logs.
            m_bRecording = true;
        }

        public void ReplayKit_StopRecord()
        {
            m_bRecording = false;
        }

        public void ReplayKit_ShowAndShareRecord()
        {
            m_log.Debug("ReplayKit_ShowAndShareRecord");
        }

        public bool ReplayKit_IsRecording()
        {
            return m_bRecording;
        }

        public void ShowAdInEnterGame()
        {
            m_log.Debug("ShowAdInEnterGame");
        }

        public void ShowAdInGame()
        {
            m_log.Debug("ShowAdInGame");
        }
    }
}
