/*
 * Routes the game's platform calls for ads, analytics, sharing, store review, screen recording and
 * language to the PluginTool singleton, and turns the plugin's queued events back into game
 * callbacks. Init must run first: it takes the IPluginTool implementation from a component under
 * GameBehaviour's plugin root, gives PluginTool a logger and that implementation, and reads system
 * info. After that, Update must be called every frame to advance PluginTool and drain its event
 * queue. Each event type has a single callback field, so registering again replaces the earlier
 * callback rather than adding another.
 */
using System;
using Common;
using Game.Data;
using UnityEngine;
using UnityPlugin.Export;

namespace norleTia.Platform
{
    /// <summary>
    /// 平台插件封装：游戏只经由这里调用 UnityPlugin 的 PluginTool，并把插件事件分发给注册的回调
    /// </summary>
    public class PluginToolWrapper : Singleton<PluginToolWrapper>
    {
        /// <summary>
        /// Set by RegisterHeyzapSDKWatchRewardVideoAdSuccessCallBack. A later registration
        /// overwrites one that has not fired yet, and null means no listener.
        /// </summary>
        private Action m_actWatchRewardVideoAdSuccess = null;
        /// <summary>
        /// Unlike the reward callback, this one stays registered after it fires, so every
        /// ShareSuccess event calls it again until another registration replaces it.
        /// </summary>
        private Action m_actShareSuccess = null;

        /// <summary>
        /// The implementation comes from the IPluginToolImplManager on GameBehaviour's plugin root,
        /// so GameBehaviour.Instance must be set (GameMain.Awake runs inside GameBehaviour.Awake).
        /// </summary>
        public bool Init()
        {
            // Stays null when the root or its component is missing. PluginTool.Init is still
            // called with that null, and its result becomes the return value.
            IPluginTool pluginTool = null;
            Transform transRoot = GameBehaviour.Instance.m_transPluginToolRoot;
            // The null check on transRoot uses Unity's overloaded operator, so a destroyed root
            // also counts as missing.
            IPluginToolImplManager implManager = null != transRoot ? transRoot.GetComponent<IPluginToolImplManager>() : null;
            if (null != implManager)
            {
                pluginTool = implManager.GetPluginTool();
            }

            PluginTool.Singleton.SetLog(XLog.GetLog<PluginTool>());
            bool bResult = PluginTool.Singleton.Init(pluginTool);
            // Runs even when Init returned false; a failure shows only in the returned flag.
            PlatformSysInfo.GetSysInfos();
            return bResult;
        }

        /// <summary>
        /// The reward callback also answers an interstitial closing (DlgContinue waits on it), and
        /// is dropped once called, so one show pays one callback.
        /// </summary>
        public void Update()
        {
            PluginTool.Singleton.Update();

            PluginEvent pluginEvent;
            // Drains every queued event before returning, so several events pushed in one frame
            // are all handled in that frame. Events whose type is not in the switch are taken and
            // ignored.
            while (PluginTool.Singleton.PopEvent(out pluginEvent))
            {
                switch (pluginEvent.Type)
                {
                    case EnumPluginEventType.ePluginEventType_HeyzapSDKWatchRewardAdSuccess:
                    case EnumPluginEventType.ePluginEventType_HeyzapSDKHideAd:
                        {
                            // The field is cleared before the callback runs. A callback that
                            // registers a new one, for example for the next ad, therefore keeps it
                            // instead of having it wiped after the call.
                            Action callBack = m_actWatchRewardVideoAdSuccess;
                            m_actWatchRewardVideoAdSuccess = null;
                            if (null != callBack)
                            {
                                callBack();
                            }
                            break;
                        }
                    case EnumPluginEventType.ePluginEventType_ShareSuccess:
                        {
                            if (null != m_actShareSuccess)
                            {
                                m_actShareSuccess();
                            }
                            break;
                        }
                }
            }
        }

        public void RegisterHeyzapSDKWatchRewardVideoAdSuccessCallBack(Action callBack)
        {
            m_actWatchRewardVideoAdSuccess = callBack;
        }

        public void RegisterShareSuccessCallBack(Action callBack)
        {
            m_actShareSuccess = callBack;
        }

        public void ToggleUMEvent(string eventId)
        {
            PluginTool.Singleton.ToggleUMEvent(eventId);
        }

        public void ToggleUMEvent(string eventId, int value)
        {
            PluginTool.Singleton.ToggleUMEvent(eventId, value);
        }

        /// <summary>
        /// 只在第一次发送统计事件，是否发过记在 PlayerPrefs 的 prefsKey 下
        /// </summary>
        public void ToggleUMEventInFirst(string eventId, string prefsKey)
        {
            // Any stored value other than the default 0 counts as already sent. PlayerPrefs.Save
            // is not called, so the flag reaches disk when Unity next saves preferences, such as
            // on a normal quit.
            if (0 == PlayerPrefs.GetInt(prefsKey, 0))
            {
                PluginTool.Singleton.ToggleUMEvent(eventId);
                PlayerPrefs.SetInt(prefsKey, 1);
            }
        }

        public void LogBehaviour(int stepId)
        {
            PluginTool.Singleton.LogBehaviour(stepId);
        }

        public void LogBehaviour(EBehaviourType behaviourType)
        {
            // Sends the enum's underlying int, so PluginTool sees EBehaviourType's numeric values
            // as step ids.
            PluginTool.Singleton.LogBehaviour((int)behaviourType);
        }

        public bool HeyzapSDK_IsRewardVideoAdReady()
        {
            return PluginTool.Singleton.HeyzapSDK_IsRewardVideoAdReady();
        }

        public void HeyzapSDK_ShowRewardVideoAd()
        {
            // Does no readiness check; HeyzapSDK_IsRewardVideoAdReady answers that. The outcome
            // comes back later through Update, which runs the registered reward callback.
            PluginTool.Singleton.HeyzapSDK_ShowRewardVideoAd();
        }

        public bool HeyzapSDK_IsInterstitialAdReady()
        {
            return PluginTool.Singleton.HeyzapSDK_IsInterstitialAdReady();
        }

        public void HeyzapSDK_ShowInterstitialAd()
        {
            // When the interstitial closes, the plugin raises HeyzapSDKHideAd, and Update handles
            // it like a reward, running the same registered callback.
            PluginTool.Singleton.HeyzapSDK_ShowInterstitialAd();
        }

        public void HeyzapSDK_LoadInterstitialAd()
        {
            PluginTool.Singleton.HeyzapSDK_LoadInterstitialAd();
        }

        public void ShowRewardedInterstitial()
        {
            PluginTool.Singleton.ShowRewardedInterstitial();
        }

        public void CrossPromotionSDK_ShowAdInGame()
        {
            PluginTool.Singleton.ShowAdInGame();
        }

        /// <summary>
        /// 分享不带截图
        /// </summary>
        public void ShowSharePlatformList()
        {
            // Success comes back later through Update, which calls the registered share callback.
            PluginTool.Singleton.ShowSharePlatformList(string.Empty);
        }

        /// <summary>
        /// 去商店评价：iOS 用 AppleAppId，其余用包名
        /// </summary>
        public void AppraiseInStore()
        {
            // Only IPhonePlayer gets the Apple store link. Every other runtime platform, including
            // the editors and Windows players, gets the market link.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL("itms-apps://itunes.apple.com/app/id" + PlatformConfig.singleton.AppleAppId);
            }
            else
            {
                Application.OpenURL("market://details?id=" + PlatformSysInfo.GetBundleIdentifier());
            }
        }

        /// <summary>
        /// 1 简体中文，2 繁体中文，3 英文
        /// </summary>
        public int IOSPhoneInfo_GetLanguageType()
        {
            return PluginTool.Singleton.IOSPhoneInfo_GetLanguageType();
        }

        /// <summary>
        /// The ReplayKit members below are plain passthroughs; recording state is held by the
        /// plugin, not by this wrapper.
        /// </summary>
        public bool ReplayKit_IsRecording()
        {
            return PluginTool.Singleton.ReplayKit_IsRecording();
        }

        public void ReplayKit_StartRecord()
        {
            PluginTool.Singleton.ReplayKit_StartRecord();
        }

        public void ReplayKit_StopRecord()
        {
            PluginTool.Singleton.ReplayKit_StopRecord();
        }

        public void ReplayKit_ShowAndShareRecord()
        {
            PluginTool.Singleton.ReplayKit_ShowAndShareRecord();
        }
    }
}
