/*
 * Gives game code one platform-neutral entry point to native features: files, device and bundle
 * info, ads, sharing, analytics, Facebook invites and screen recording. IPluginTool is the
 * contract a platform supplies, and PluginTool is a lazily created singleton that keeps the
 * instance passed to Init and forwards each call to it. Until Init receives a non-null tool, every
 * forwarder returns a fallback (empty string, null, false or 3) instead of throwing, and most also
 * log an error. Separately, PushEvent queues PluginEvent records that the game drains in FIFO
 * order with PopEvent.
 */
using System;
using System.Collections.Generic;
using Utility.Export;

namespace UnityPlugin.Export
{
    /// <summary>
    /// Only Login_Success has an explicit value (0); the rest count up in declaration order, so
    /// inserting a member renumbers every later one.
    /// </summary>
    public enum EnumPluginEventType
    {
        ePluginEventType_Login_Success = 0,
        ePluginEventType_Login_Fail,
        ePluginEventType_Pay_Success,
        ePluginEventType_Pay_Fail,
        ePluginEventType_Pay_Cancel,
        ePluginEventType_ShareSuccess,
        ePluginEventType_ShareFail,
        ePluginEventType_ShareCancel,
        ePluginEventType_FBInviteSuccess,
        ePluginEventType_FBInviteFail,
        ePluginEventType_ViewRewardAdSuccess,
        ePluginEventType_ViewRewardAdFail,
        ePluginEventType_HeyzapSDKWatchRewardAdSuccess,
        ePluginEventType_HeyzapSDKShowAd,
        ePluginEventType_HeyzapSDKHideAd,
    }

    /// <summary>
    /// Implemented per platform; PluginTool calls these members only after Init has stored an
    /// instance.
    /// </summary>
    public interface IPluginTool
    {
        bool Init();

        bool FileExist(string srcPath);
        byte[] OpenFile(string srcPath);

        string GetDeviceId();
        string GetResPath();
        string GetBundleId();
        string GetBundleVersion();

        void PreloadInterstitial();
        bool HasPreloadedInterstitial();
        void ShowInterstitial();

        void LoadRewardedInterstitial();
        bool IsIncentInterstitialReady();
        void ShowRewardedInterstitial();

        void ShowSharePlatformList(string strImagePath);
        void LogBehaviour(int nStepId);

        bool IsCrossAdPrepared();
        void ShowCrosssAdPage();

        void ShowFacebookInvite();
        void ToggleUMEvent(string event_id);
        void ToggleUMEvent(string event_id, int value);

        void IntouchSDK_Login();
        void IntouchSDK_Exit();

        void HeyzapSDK_Init(string publisher_id);

        void HeyzapSDK_LoadRewardVideoAd();
        bool HeyzapSDK_IsRewardVideoAdReady();
        void HeyzapSDK_ShowRewardVideoAd();

        void HeyzapSDK_LoadInterstitialAd();
        bool HeyzapSDK_IsInterstitialAdReady();
        void HeyzapSDK_ShowInterstitialAd();

        bool ReplayKit_IsSupport();
        void ReplayKit_StartRecord();
        void ReplayKit_StopRecord();
        void ReplayKit_ShowAndShareRecord();
        bool ReplayKit_IsRecording();

        int IOSPhoneInfo_GetLanguageType();

        void ShowAdInEnterGame();
        void ShowAdInGame();
    }

    /// <summary>
    /// Returns an IPluginTool instance through a single method.
    /// </summary>
    public interface IPluginToolImplManager
    {
        IPluginTool GetPluginTool();
    }

    /// <summary>
    /// Queued event record; PushEvent sets only Type, so Param and CallBack stay null unless the
    /// caller fills them on the returned object.
    /// </summary>
    public class PluginEvent
    {
        public PluginEvent()
        {
        }

        public EnumPluginEventType Type { get; set; }
        public string Param { get; set; }
        public Action CallBack { get; set; }
    }

    public class PluginTool
    {
        private static PluginTool mInst = null;

        /// <summary>
        /// Built on first access and reused afterwards; the private constructor makes this the only
        /// way to obtain an instance.
        /// </summary>
        public static PluginTool Singleton
        {
            get
            {
                if (mInst == null)
                {
                    mInst = new PluginTool();
                }

                return mInst;
            }
        }

        public string OutputInfo { get; set; }

        /// <summary>
        /// Installs the IXLog that Logger writes to; before this call Logger falls back to the
        /// Unity console.
        /// </summary>
        public void SetLog(IXLog log)
        {
            Logger.Init(log);
        }

        /// <summary>
        /// Null until Init receives a non-null tool; every forwarder below checks it before calling
        /// through.
        /// </summary>
        private IPluginTool m_pluginToolImpl = null;
        /// <summary>
        /// FIFO of events waiting for PopEvent; Queue&lt;T&gt; is not thread-safe, so pushes and
        /// pops from different threads need outside synchronisation.
        /// </summary>
        private Queue<PluginEvent> m_queuePluginEvent = new Queue<PluginEvent>();


        private PluginTool()
        {
        }

        /// <summary>
        /// The tool is stored before its own Init runs, so it stays in place and calls keep being
        /// forwarded even when Init returns false. A null argument returns false and leaves any
        /// earlier implementation untouched.
        /// </summary>
        public bool Init(IPluginTool pluginTool)
        {
            if (pluginTool == null)
            {
                return false;
            }

            m_pluginToolImpl = pluginTool;

            return m_pluginToolImpl.Init();
        }

        public void UnInit()
        {
        }

        public void Update()
        {
            try
            {
            }
            catch (Exception e)
            {
                Logger.Fatal(e.ToString());
            }
        }

        /// <summary>
        /// Removes the oldest queued event. On an empty queue it sets pluginEvent to null and
        /// returns false, so a loop that runs while this returns true drains all pending events.
        /// </summary>
        public bool PopEvent(out PluginEvent pluginEvent)
        {
            if (m_queuePluginEvent.Count > 0)
            {
                pluginEvent = m_queuePluginEvent.Dequeue();
                return true;
            }

            pluginEvent = null;
            return false;
        }

        /// <summary>
        /// Logs the type and enqueues a new event with only Type set. It returns that same object,
        /// so a caller can attach Param or CallBack before the event is popped.
        /// </summary>
        public PluginEvent PushEvent(EnumPluginEventType ePluginEventType)
        {
            Logger.Debug(string.Format("PushEvent:{0}", ePluginEventType));
            PluginEvent pluginEvent = new PluginEvent();
            pluginEvent.Type = ePluginEventType;
            m_queuePluginEvent.Enqueue(pluginEvent);

            return pluginEvent;
        }

        /// <summary>
        /// These string getters return string.Empty rather than null when no implementation is set,
        /// so results can be concatenated without a null check, and they log nothing.
        /// </summary>
        public string GetResPath()
        {
            if (m_pluginToolImpl == null)
            {
                return string.Empty;
            }

            return m_pluginToolImpl.GetResPath();
        }

        public string GetBundleId()
        {
            if (m_pluginToolImpl == null)
            {
                return string.Empty;
            }

            return m_pluginToolImpl.GetBundleId();
        }

        public string GetBundleVersion()
        {
            if (m_pluginToolImpl == null)
            {
                return string.Empty;
            }

            return m_pluginToolImpl.GetBundleVersion();
        }

        /// <summary>
        /// Returns null rather than an empty array when no implementation is set, so callers must
        /// null-check the bytes before reading them.
        /// </summary>
        public byte[] OpenFile(string strPath)
        {
            if (m_pluginToolImpl == null)
            {
                return null;
            }

            return m_pluginToolImpl.OpenFile(strPath);
        }

        /// <summary>
        /// False before Init, the same answer as for a file that really does not exist.
        /// </summary>
        public bool FileExist(string srcPath)
        {
            if (m_pluginToolImpl == null)
            {
                return false;
            }

            return m_pluginToolImpl.FileExist(srcPath);
        }

        public string GetDeviceId()
        {
            if (m_pluginToolImpl == null)
            {
                return string.Empty;
            }

            return m_pluginToolImpl.GetDeviceId();
        }

        /// <summary>
        /// Void ad calls like this one do nothing but log an error when no implementation is set.
        /// </summary>
        public void PreloadInterstitial()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.PreloadInterstitial();
            }
            else
            {
                Logger.Error("null = m_pluginToolImpl");
            }
        }

        /// <summary>
        /// False before Init, which callers cannot tell apart from an interstitial that is simply
        /// not loaded yet.
        /// </summary>
        public bool HasPreloadedInterstitial()
        {
            if (null != m_pluginToolImpl)
            {
                return m_pluginToolImpl.HasPreloadedInterstitial();
            }
            else
            {
                Logger.Error("null = m_pluginToolImpl");

                return false;
            }
        }

        public void ShowInterstitial()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.ShowInterstitial();
            }
            else
            {
                Logger.Error("null = m_pluginToolImpl");
            }
        }

        public void LoadRewardedInterstitial()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.LoadRewardedInterstitial();
            }
            else
            {
                Logger.Error("null = m_pluginToolImpl");
            }
        }

        /// <summary>
        /// Same pattern as HasPreloadedInterstitial: logs and answers false when no implementation
        /// is set.
        /// </summary>
        public bool IsIncentInterstitialReady()
        {
            if (null != m_pluginToolImpl)
            {
                return m_pluginToolImpl.IsIncentInterstitialReady();
            }
            else
            {
                Logger.Error("null = m_pluginToolImpl");

                return false;
            }
        }

        public void ShowRewardedInterstitial()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.ShowRewardedInterstitial();
            }
            else
            {
                Logger.Error("null = m_pluginToolImpl");
            }
        }

        /// <summary>
        /// The image path is passed through unchanged.
        /// </summary>
        public void ShowSharePlatformList(string strImagePath)
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.ShowSharePlatformList(strImagePath);
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
            }
        }

        /// <summary>
        /// Unlike most forwarders, this one ignores the call silently when no implementation is
        /// set; nothing is logged.
        /// </summary>
        public void LogBehaviour(int nStepId)
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.LogBehaviour(nStepId);
            }
        }

        /// <summary>
        /// Returns false without logging when no implementation is set.
        /// </summary>
        public bool IsCrossAdPrepared()
        {
            if (m_pluginToolImpl != null)
            {
                return m_pluginToolImpl.IsCrossAdPrepared();
            }
            return false;
        }

        /// <summary>
        /// Silent no-op without an implementation, like IsCrossAdPrepared.
        /// </summary>
        public void ShowCrosssAdPage()
        {
            if (m_pluginToolImpl != null)
            {
                m_pluginToolImpl.ShowCrosssAdPage();
            }
        }

        public void ShowFacebookInvite()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.ShowFacebookInvite();
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
            }
        }

        /// <summary>
        /// The two IntouchSDK calls also skip the error log when no implementation is set.
        /// </summary>
        public void IntouchSDK_Login()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.IntouchSDK_Login();
            }
        }

        public void IntouchSDK_Exit()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.IntouchSDK_Exit();
            }
        }

        /// <summary>
        /// One-argument overload; the overload below passes an extra integer with the same event
        /// id.
        /// </summary>
        public void ToggleUMEvent(string event_id)
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.ToggleUMEvent(event_id);
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
            }
        }

        public void ToggleUMEvent(string event_id, int value)
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.ToggleUMEvent(event_id, value);
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
            }
        }

        /// <summary>
        /// Forwards the publisher id unchanged. The Heyzap load, ready and show methods that follow
        /// use the same null check and error log.
        /// </summary>
        public void HeyzapSDK_Init(string publisher_id)
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.HeyzapSDK_Init(publisher_id);
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
            }
        }

        public void HeyzapSDK_LoadRewardVideoAd()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.HeyzapSDK_LoadRewardVideoAd();
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
            }
        }

        /// <summary>
        /// Logs and returns false before Init, so a missing implementation reads the same as an ad
        /// that is not ready.
        /// </summary>
        public bool HeyzapSDK_IsRewardVideoAdReady()
        {
            if (null != m_pluginToolImpl)
            {
                return m_pluginToolImpl.HeyzapSDK_IsRewardVideoAdReady();
            }

            Logger.Error("null == m_pluginToolImpl");
            return false;
        }

        public void HeyzapSDK_ShowRewardVideoAd()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.HeyzapSDK_ShowRewardVideoAd();
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
            }
        }

        public void HeyzapSDK_LoadInterstitialAd()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.HeyzapSDK_LoadInterstitialAd();
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
            }
        }

        /// <summary>
        /// Same fallback as HeyzapSDK_IsRewardVideoAdReady: error log, then false.
        /// </summary>
        public bool HeyzapSDK_IsInterstitialAdReady()
        {
            if (null != m_pluginToolImpl)
            {
                return m_pluginToolImpl.HeyzapSDK_IsInterstitialAdReady();
            }

            Logger.Error("null == m_pluginToolImpl");
            return false;
        }

        public void HeyzapSDK_ShowInterstitialAd()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.HeyzapSDK_ShowInterstitialAd();
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
            }
        }

        /// <summary>
        /// False before Init, so callers cannot tell an unsupported device from a missing
        /// implementation.
        /// </summary>
        public bool ReplayKit_IsSupport()
        {
            if (null != m_pluginToolImpl)
            {
                return m_pluginToolImpl.ReplayKit_IsSupport();
            }

            Logger.Error("null == m_pluginToolImpl");
            return false;
        }

        public void ReplayKit_StartRecord()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.ReplayKit_StartRecord();
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
            }
        }

        public void ReplayKit_StopRecord()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.ReplayKit_StopRecord();
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
            }
        }

        public void ReplayKit_ShowAndShareRecord()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.ReplayKit_ShowAndShareRecord();
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
            }
        }

        /// <summary>
        /// Reports not recording when no implementation is set, even if StartRecord was called
        /// earlier, because that call was also dropped.
        /// </summary>
        public bool ReplayKit_IsRecording()
        {
            if (null != m_pluginToolImpl)
            {
                return m_pluginToolImpl.ReplayKit_IsRecording();
            }

            Logger.Error("null == m_pluginToolImpl");
            return false;
        }

        /// <summary>
        /// ShowAdInEnterGame and ShowAdInGame follow the void pattern: forward, or log an error.
        /// </summary>
        public void ShowAdInEnterGame()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.ShowAdInEnterGame();
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
            }
        }

        public void ShowAdInGame()
        {
            if (null != m_pluginToolImpl)
            {
                m_pluginToolImpl.ShowAdInGame();
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
            }
        }

        /// <summary>
        /// Returns 3 when no implementation is set, so callers receive the same value a device
        /// reporting 3 would give and cannot detect the missing implementation from the result
        /// alone.
        /// </summary>
        public int IOSPhoneInfo_GetLanguageType()
        {
            if (null != m_pluginToolImpl)
            {
                return m_pluginToolImpl.IOSPhoneInfo_GetLanguageType();
            }
            else
            {
                Logger.Error("null == m_pluginToolImpl");
                return 3;
            }
        }
    }
}
