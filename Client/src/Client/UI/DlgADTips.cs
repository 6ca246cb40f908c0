/*
 * Shows a reward-video offer and grants coins when the video finishes. Callers pick the counter
 * with SetType before showing the dialog, because OnShow reads m_Type to display the remaining
 * views. A Watch click starts the video only when views remain and the SDK has one ready, and it
 * registers GetADreward as the success callback first. GetADreward decrements the counter, adds
 * the configured coins and saves. It then asks whichever of the game-start and store dialogs are
 * visible to animate from the old coin total to the new one, and hides itself.
 */
using UnityEngine;
using Common;
using Client.GameMain;
using Client.Data;
using Client.Game;
using Client.UI.UICommon;
using Client.Data.User;
using Client.Common;

namespace Client.UI
{
    public class DlgADTips : DlgBase<DlgADTips, DlgADTipsBehaviour>
    {
        /// <summary>
        /// Time.time of the last granted reward. The value 0 means none yet, so the first callback
        /// is never throttled.
        /// </summary>
        private float lastADTime = 0;

        /// <summary>
        /// Which reward-video counter this dialog reads in OnShow and decrements in GetADreward.
        /// </summary>
        private RewardVideoType m_Type;

        public override string fileName
        {
            get { return "DlgADTips"; }
        }

        public override void Init()
        {
        }

        public override void Reset()
        {
        }

        protected override void OnShow()
        {
            base.OnShow();
            uiBehaviour.m_Label_GainValue.SetText("x " + Singleton<Config.ConfigManager>.singleton.GetADCoin());
            uiBehaviour.m_Label_Des.SetText(Singleton<LanguageManager>.singleton.GetLabelById(79));//Watch video comlete and get reward.
            uiBehaviour.m_Label_Remain.SetText(string.Format(Singleton<LanguageManager>.singleton.GetLabelById(80), UserDataCenter.singleton.BaseData.GetRemainADCount(m_Type).ToString())); //Remain {0}time
        }

        public override void RegisterEvent()
        {
            uiBehaviour.m_Button_WatchAD.RegisterClickEventHandler(OnADButtonClicked);
            uiBehaviour.m_Button_Close.RegisterClickEventHandler(OnCloseButtonClicked);
        }

        public void SetType(RewardVideoType type)
        {
            m_Type = type;
        }

        private bool OnADButtonClicked(IXUIObject uiObject)
        {
            // With zero or fewer views left, or no ad ready, nothing happens and the click is
            // still reported as handled.
            if (UserDataCenter.singleton.BaseData.GetRemainADCount(m_Type) > 0)
            {
                if (norleTia.Platform.PluginToolWrapper.singleton.HeyzapSDK_IsRewardVideoAdReady())
                {
                    // The callback is registered before the ad is shown, so a success event raised
                    // by the SDK reaches GetADreward.
                    norleTia.Platform.PluginToolWrapper.singleton.RegisterHeyzapSDKWatchRewardVideoAdSuccessCallBack(GetADreward);
                    norleTia.Platform.PluginToolWrapper.singleton.HeyzapSDK_ShowRewardVideoAd();
                }
            }
            return true;
        }
        private bool OnCloseButtonClicked(IXUIObject uiObject)
        {
            SetVisible(false);
            return true;
        }
        private void GetADreward()
        {
            if (lastADTime != 0)
            {
                // Repeated success callbacks within 5 seconds are dropped. For example, a reward
                // at 100.0 s blocks a call at 103.2 s, but one at 105.1 s is granted.
                if (Time.time - lastADTime < 5)
                    return;
            }

            // The totals before and after are captured so visible dialogs can animate the change
            // rather than jump to it.
            int beforeCoin = UserDataCenter.singleton.BaseData.coin;
            UserDataCenter.singleton.BaseData.MinusRemainADTime(m_Type);
            UserDataCenter.singleton.BaseData.coin += Singleton<Config.ConfigManager>.singleton.GetADCoin();
            int afterCoin = UserDataCenter.singleton.BaseData.coin;
            // Saving follows both the counter decrement and the coin increase, so the two are
            // persisted together.
            UserDataCenter.singleton.Save();

            lastADTime = Time.time;
            // Each visible coin display gets a coroutine that refreshes from beforeCoin to
            // afterCoin after 1 second.
            if (DlgBase<DlgGameStart, DlgGameStartBehaviour>.singleton.IsVisible())
                GameBehaviour.Instance.StartCoroutine(DlgBase<DlgGameStart, DlgGameStartBehaviour>.singleton.DelayRefreshCoins(1.0f, beforeCoin, afterCoin));
            if (DlgBase<DlgStore, DlgStoreBehaviour>.singleton.IsVisible())
                GameBehaviour.Instance.StartCoroutine(DlgBase<DlgStore, DlgStoreBehaviour>.singleton.DelayRefreshCoins(1.0f, beforeCoin, afterCoin));
            SetVisible(false);
        }
    }
}
