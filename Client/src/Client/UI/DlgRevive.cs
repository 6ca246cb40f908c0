/*
 * Shows a revive prompt with a three-second countdown bar, timed with unscaled time so game time
 * scaling does not affect it. Making the dialog visible stamps the start time. Each Update then
 * drains the bar from full to empty and hides the dialog once three seconds have passed. Tapping
 * the ad sprite requests a rewarded interstitial and hides the dialog; the close button only hides
 * it.
 */
using Client.GameMain;
using Client.Player;
using Client.UI.UICommon;
using norleTia.Platform;
using UnityEngine;
using Common;
namespace Client.UI
{
    public class DlgRevive
        : DlgBase<DlgRevive, DlgReviveBehaviour>
    {
        #region 变量

        /// <summary>
        /// Unscaled time at which the dialog was last made visible; the countdown is measured from
        /// it.
        /// </summary>
        private float m_fTimeStart = 0;

        #endregion
        #region 属性
        /// <summary>
        /// 资源名，不包括路径
        /// </summary>
        public override string fileName
        {
            get { return "DlgRevive"; }
        }
        public override int layer
        {
            get { return 0; }
        }
      
        #endregion
        #region 方法
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
        }
        /// <summary>
        /// 重置
        /// </summary>
        public override void Reset()
        {
        }
        /// <summary>
        /// 注册界面上的事件
        /// </summary>
        public override void RegisterEvent()
        {
            //广告播放
            uiBehaviour.m_Sprite_Play.RegisterClickEventHandler(OnSpritePlayClick);
          //关闭、结束
            uiBehaviour.m_Button_Close.RegisterClickEventHandler(OnButtonCloseClick);
        }

        public override void SetVisible(bool bIsVisible)
        {
             base.SetVisible(bIsVisible);

            if (bIsVisible == true)
            {
                // Restamped on every show, so each revive prompt gets the full three seconds.
                m_fTimeStart = Time.unscaledTime;
            }
        }

        /// <summary>
        /// 广告播放
        /// </summary>
        private bool OnSpritePlayClick(IXUIObject uiObject)
        {
            Singleton<PluginToolWrapper>.singleton.ShowRewardedInterstitial();
            SetVisible(false);
            return true;
        }
        /// <summary>
        /// 关闭、结束
        /// </summary>
        private bool OnButtonCloseClick(IXUIObject uiObject)
        {
            GameOver();
            return true;
        }
        public override void Update()
        {
            base.Update();

            var fAllTime = 3.0f;
            var fIntervalTime = Time.unscaledTime - m_fTimeStart;
            if (fIntervalTime > fAllTime)
            {

                // Past three seconds the dialog hides itself, just as the close button would.
                GameOver();
            }
            else
            {
                // Share of time remaining, which is also the bar's fill. Example: 0.75 s after
                // showing, (3 - 0.75) / 3 = 0.75.
                var fProgress = (fAllTime - fIntervalTime) / fAllTime;
                uiBehaviour.m_ProgressBar_Time.value = fProgress;
            }
        }
        #endregion

        /// <summary>
        /// Ending the prompt only hides the dialog.
        /// </summary>
        private void GameOver()
        {
            SetVisible(false);
        }
    }
}
