/*
 * Drives the start screen shown before a match: the player's name, a three-item level picker with
 * a scroll bar, best score and kill labels, coin counters, a free-coin countdown, language
 * switching and links out. OnShow rebuilds every label and visibility from stored data each time
 * the dialog opens, and UpdateLevel repaints the picker for the chosen level. Levels above the
 * first stay locked until the stored "killtotal" count reaches 50. The free-coin countdown is a
 * coroutine that decrements a shared seconds field, which FixedUpdate reads to draw hours and
 * minutes. Start either shows the tutorial after the scene loads or switches the state machine to
 * battle.
 */
using Client;
using Client.Data.User;
using Client.UI.UICommon;
using Client.Game.LogicMoudle.ReplayKit;
using UnityEngine;
using Common;
using Client.Data.GameConfig;
using Client.PathFinding;
using Client.Scene;
using Client.GameMain;
using norleTia.Audio;
using Client.Data;
using Client.Game.LogicMoudle.PeripheralSystem.FreeCoin;
using Client.Common;
using Config;
using LitJson;
using UnityEngine.SceneManagement;
using Client.Item;
using norleTia.Platform;
using System;
using System.Collections;

namespace Client.UI
{
    public class DlgGameStart : DlgBase<DlgGameStart, DlgGameStartBehaviour>
    {
        // 当前选择关卡.
        private uint m_currentLevelChoose = 1;
        /// <summary>
        /// Clamps writes to the range 1..m_maxLevelCount, so Init must run before it is set.
        /// Because the type is unsigned, decrementing from 1 gives 0, which lands in the "&lt; 1"
        /// branch and is stored as 1.
        /// </summary>
        public uint CurrentLevelChoose
        {
            get
            {
                return m_currentLevelChoose;
            }
            set
            {
                if (value > m_maxLevelCount)
                    m_currentLevelChoose = m_maxLevelCount;
                else if (value < 1)
                    m_currentLevelChoose = 1;
                else
                    m_currentLevelChoose = value;
            }
        }

        /// <summary>
        /// Seconds left before the next free coin. LaunchFreeCoinTimeProgress writes it, TimePass
        /// decrements it, and FixedUpdate reads it.
        /// </summary>
        int m_countDownFreeCoinTime = 0;

        public override string fileName
        {
            get
            {
                return "DlgGameStart";
            }
        }
        /// <summary>
        /// Scroll bar step per level change. With 3 list items it is 1 / (3 - 1) = 0.5, so the bar
        /// sits at 0, 0.5 and 1.
        /// </summary>
        private float m_levelProcess;
        /// <summary>
        /// Number of items in the level list, taken once in Init. It is the upper bound for
        /// CurrentLevelChoose.
        /// </summary>
        private uint m_maxLevelCount;

        /// <summary>
        /// Handle of the running countdown coroutine, kept so a new countdown can stop the old one.
        /// </summary>
        private IEnumerator m_currentFreeCoinProcess;

        public override uint Type
        {
            get
            {
                return (uint)UIType.Panel;
            }
        }

        /// <summary>
        /// Reads the level count from the list and derives the scroll step. A single level gets a
        /// step of 1 so the division by (count - 1) never divides by zero.
        /// </summary>
        public override void Init()
        {
            m_maxLevelCount = (uint)uiBehaviour.m_List_Level.Count;
            if (m_maxLevelCount == 1)
            {
                m_levelProcess = 1;
            }
            else
                m_levelProcess = 1f / (m_maxLevelCount - 1);
        }

        public override void Reset()
        {

        }

        /// <summary>
        /// Rebuilds the whole screen on every show and is also called again after a language
        /// change. It ends with UpdateLevel, so the picker reflects whatever CurrentLevelChoose
        /// kept from the last visit.
        /// </summary>
        protected override void OnShow()
        {
            uiBehaviour.m_Sprite_logoChinese.SetVisible(false);
            uiBehaviour.m_Sprite_logoEnglish.SetVisible(false);
            uiBehaviour.m_Sprite_logoChineset.SetVisible(false);
            uiBehaviour.m_Label_HealthAdvice.SetVisible(false);
            // All logos and the health advice label are hidden first, so exactly one logo shows.
            // Simplified Chinese also shows the health advice, traditional Chinese gets its own
            // logo, and every other language gets the English one.
            switch (LanguageManager.singleton.configLanguage)
            {
                case SystemLanguage.ChineseSimplified:
                    uiBehaviour.m_Sprite_logoChinese.SetVisible(true);
                    uiBehaviour.m_Label_HealthAdvice.SetVisible(true);
                    break;
                case SystemLanguage.ChineseTraditional:
                    uiBehaviour.m_Sprite_logoChineset.SetVisible(true);
                    break;
                default:
                    uiBehaviour.m_Sprite_logoEnglish.SetVisible(true);
                    break;
            }
            base.OnShow();
            // Any replay-kit prompt is stopped and hidden. An active recording is stopped so it
            // does not carry over from the match into this screen.
            DlgReplayKit.singleton.StopCoroutine();
            DlgReplayKit.singleton.SetVisible(false);
            if (ReplayKitManager.singleton.IsRecording)
            {
                ReplayKitManager.singleton.StopAndDelayShowRecord();
            }

            // A stored name is only written into the input when it is non-empty, so the field
            // otherwise keeps its current text.
            string name = UserDataCenter.singleton.BaseData.name;
            if (!string.IsNullOrEmpty(name))
            {
                uiBehaviour.m_Input_Name.SetText(name);
            }
            uiBehaviour.m_Sprite_LockTips.SetVisible(false);
            uiBehaviour.m_Label_BestKill.SetText(LanguageManager.singleton.GetLabelById(73));
            uiBehaviour.m_Label_BestScore.SetText(LanguageManager.singleton.GetLabelById(72));
            PluginToolWrapper.singleton.ToggleUMEvent("ComeHome");
            PluginToolWrapper.singleton.ToggleUMEventInFirst("f_ComeHome", "f_ComeHome");

            SetInputNameWindowVisible(true);
            uiBehaviour.m_Label_BestKillValue.SetText(UserDataCenter.singleton.BattleData.maxKill.ToString());
            uiBehaviour.m_Label_BestScoreValue.SetText(UserDataCenter.singleton.BattleData.topScore.ToString());
            uiBehaviour.m_Label_Chinese.SetText(LanguageManager.singleton.GetLabelById(115));
            uiBehaviour.m_Label_English.SetText(LanguageManager.singleton.GetLabelById(114));
            // Both the add-coin and free-coin buttons appear only when a reward video ad is ready.
            // RefreshAddCoin repeats this same check later.
            if (PluginToolWrapper.singleton.HeyzapSDK_IsRewardVideoAdReady())
                uiBehaviour.m_Button_AddCoin.SetVisible(true);
            else
                uiBehaviour.m_Button_AddCoin.SetVisible(false);
            // SetLevelStatus reads list items 0, 1 and 2 directly, so the list needs at least
            // three items.
            SetLevelStatus();
            RequestNationalName();
            RefreshCoins();
            if (PluginToolWrapper.singleton.HeyzapSDK_IsRewardVideoAdReady())
            {
                uiBehaviour.m_Button_FreeCoin.SetVisible(true);
                InitFreeCoinButtonLabel();
                RefreshFreeCoinButton();
            }
            else
            {
                uiBehaviour.m_Button_FreeCoin.SetVisible(false);
            }
            // Runs last so the background, lock and arrow state match the current level after all
            // labels are set.
            UpdateLevel();
        }

        /// <summary>
        /// Fills the text of the three level cards and greys or whitens levels 2 and 3 by the same
        /// rule: a stored kill total of at least 50 unlocks them. PlayerPrefs.GetInt returns 0 when
        /// the key is missing, so a new player sees both levels locked.
        /// </summary>
        private void SetLevelStatus()
        {
            var level1 = uiBehaviour.m_List_Level.GetItemByIndex(0);
            var easy = level1.GetUIObject("Label_EasyPlay") as IXUILabel;
            easy.SetText(LanguageManager.singleton.GetLabelById(51));

            var level2 = uiBehaviour.m_List_Level.GetItemByIndex(1);
            var normal = level2.GetUIObject("Label_HighPlay") as IXUILabel;
            normal.SetText(LanguageManager.singleton.GetLabelById(52));
            var killtip = level2.GetUIObject("Label_KillTip") as IXUILabel;
            killtip.SetText(LanguageManager.singleton.GetLabelById(54));
            var level2Icon = level2.GetUIObject("Sprite_HighPlay") as IXUISprite;
            // Unlocked: the stars and icon turn white and the kill tip is hidden.
            if (PlayerPrefs.GetInt("killtotal") >= 50)
            {           
                (level2.GetUIObject("Sprite4") as IXUISprite).Color = Color.white;
                (level2.GetUIObject("Sprite5") as IXUISprite).Color = Color.white;
                (level2.GetUIObject("Sprite6") as IXUISprite).Color = Color.white;
                killtip.SetVisible(false);
                level2Icon.Color = Color.white;
            }
            else
            {
                (level2.GetUIObject("Sprite4") as IXUISprite).Color = Color.grey;
                (level2.GetUIObject("Sprite5") as IXUISprite).Color = Color.grey;
                (level2.GetUIObject("Sprite6") as IXUISprite).Color = Color.grey;
                // Locked: the tip shows the kills still needed. For example, a total of 32 formats
                // 50 - 32 = 18 into label 54.
                killtip.SetText(string.Format(LanguageManager.singleton.GetLabelById(54), (50 - PlayerPrefs.GetInt("killtotal"))));
                level2Icon.Color = Color.grey;
            }

            var level3 = uiBehaviour.m_List_Level.GetItemByIndex(2);
            normal = level3.GetUIObject("Label_HighPlay") as IXUILabel;
            normal.SetText(LanguageManager.singleton.GetLabelById(116));
            killtip = level3.GetUIObject("Label_KillTip") as IXUILabel;
            killtip.SetText(LanguageManager.singleton.GetLabelById(54));
            var level3Icon = level3.GetUIObject("Sprite_HighPlay") as IXUISprite;
            // Level 3 repeats the level 2 check with its own sprites, so both levels unlock
            // together.
            if (PlayerPrefs.GetInt("killtotal") >= 50)
            {
                (level3.GetUIObject("Sprite7") as IXUISprite).Color = Color.white;
                (level3.GetUIObject("Sprite8") as IXUISprite).Color = Color.white;
                (level3.GetUIObject("Sprite9") as IXUISprite).Color = Color.white;
                killtip.SetVisible(false);
                level3Icon.Color = Color.white;
            }
            else
            {
                (level3.GetUIObject("Sprite7") as IXUISprite).Color = Color.grey;
                (level3.GetUIObject("Sprite8") as IXUISprite).Color = Color.grey;
                (level3.GetUIObject("Sprite9") as IXUISprite).Color = Color.grey;
                killtip.SetText(string.Format(LanguageManager.singleton.GetLabelById(54), (50 - PlayerPrefs.GetInt("killtotal"))));
                level3Icon.Color = Color.grey;
            }
        }

        /// <summary>
        /// Both arrow buttons share one handler, which tells left from right by the game object's
        /// name.
        /// </summary>
        public override void RegisterEvent()
        {
            // 设定随机名字
            uiBehaviour.m_Button_RandomName.RegisterClickEventHandler(OnButton_RandomNameClick);
            uiBehaviour.m_Button_StartPlay.RegisterClickEventHandler(OnButtonStartPlay);
            uiBehaviour.m_Button_LeftSwitch.RegisterClickEventHandler(OnSwitchLevelButtonClick);
            uiBehaviour.m_Button_RightSwitch.RegisterClickEventHandler(OnSwitchLevelButtonClick);
            uiBehaviour.m_Button_GoShop.RegisterClickEventHandler(OnButtonGoShop);
            uiBehaviour.m_Button_AddCoin.RegisterClickEventHandler(OnAddCoinButtonClicked);
            uiBehaviour.m_Button_fankui.RegisterClickEventHandler(OnButtonFankuiClick);
            uiBehaviour.m_Button_fblike.RegisterClickEventHandler(OnButtonFBLikeClick);
            uiBehaviour.m_Button_FreeCoin.RegisterClickEventHandler(OnButtonFreeCoinClick);
            uiBehaviour.m_Button_config.RegisterClickEventHandler(OnButtonConfigClick);
            uiBehaviour.m_Button_ConfigChinese.RegisterClickEventHandler(OnButtonChineseClick);
            uiBehaviour.m_Button_ConfigEnglish.RegisterClickEventHandler(OnButtonEnglishClick);
        }

        /// <summary>
        /// Whether the language dropdown is open. SetConfigVisible keeps it in step with the four
        /// dropdown widgets.
        /// </summary>
        private bool m_configVisible = false;

        /// <summary>
        /// Time of the last sensitive-name check. A value of 0 means no check has been timed yet.
        /// </summary>
        float m_updatetime = 0;
        /// <summary>
        /// Counts random-name clicks toward the point where a reward video is offered.
        /// </summary>
        int m_RenameButtonClickCount = 0;

        /// <summary>
        /// 更新
        /// </summary>
        public override void Update()
        {
            base.Update();
            // Empty names and names containing "*" are not checked. This includes the "***" this
            // method writes itself, so a replaced name is not checked again until it is edited.
            if (uiBehaviour.m_Input_Name.GetText().Contains("*") || string.IsNullOrEmpty(uiBehaviour.m_Input_Name.GetText()))
            {
            }
            else
            {
                // The first non-empty tick only starts the clock, so the first check waits half a
                // second.
                if (m_updatetime == 0)
                {
                    m_updatetime = Time.time;
                    return;
                }

                // Limits the sensitive-name lookups to one every 0.5 seconds instead of one every
                // frame.
                if (Time.time - m_updatetime < 0.5f)
                {
                    return;
                }
                m_updatetime = Time.time;
                // A whole-name match or a contained sensitive word both replace the text with
                // "***".
                if (uiBehaviour.m_Input_Name.GetText() != "" && SensitiveNameConfigMgr.singleton.IsSensitiveName(uiBehaviour.m_Input_Name.GetText()))
                {
                    uiBehaviour.m_Input_Name.SetText("***");
                }
                else if (SensitiveNameConfigMgr.singleton.IsContainSensitiveName(uiBehaviour.m_Input_Name.GetText()))
                {
                    uiBehaviour.m_Input_Name.SetText("***");
                }
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // Only does work while the countdown label is visible. RefreshFreeCoinButton shows
            // that label only in the NONRECEIVE state.
            if (uiBehaviour.m_Label_FreeCoinTime.IsVisible())
            {
                string hour = "";
                string min = "";
                // Builds hours and minutes from the seconds field. Each part is zero-padded to two
                // digits.
                TimeSpan ts = new TimeSpan(0, 0, m_countDownFreeCoinTime);
                if (ts.Minutes < 10)
                {
                    min = "0" + Convert.ToString(ts.Minutes);
                }
                else
                {
                    // For 3725 seconds this prints "01:02", and for 720 seconds "00:12".
                    min = Convert.ToString(ts.Minutes);
                }
                if (ts.Hours < 10)
                {
                    hour = "0" + Convert.ToString(ts.Hours);
                }
                else
                {
                    hour = Convert.ToString(ts.Hours);
                }
                // Seconds are not shown, so "00:00" stays for the last minute; RefreshFreeCoinButton
                // runs once the countdown itself has reached zero.
                if (m_countDownFreeCoinTime <= 0)//倒计时结束
                {
                    RefreshFreeCoinButton();
                }
                else
                    uiBehaviour.m_Label_FreeCoinTime.SetText(hour + ":" + min);
            }
        }

        /// <summary>
        /// Moves both the clamped level and the scroll bar by one step. UpdateLevel hides the left
        /// arrow on level 1, which keeps the two from drifting at that end.
        /// </summary>
        public bool OnSwitchLevelButtonClick(IXUIObject uiObject)
        {
            if (uiObject.CachedGameObject.name == "Button_LeftSwitch")
            {
                CurrentLevelChoose--;
                // The bar is shifted directly rather than set from the level, so it depends on
                // each click moving the level by exactly one.
                uiBehaviour.m_Scroll_Bar_Level.value -= m_levelProcess;
            }
            else
            {
                CurrentLevelChoose++;
                uiBehaviour.m_Scroll_Bar_Level.value += m_levelProcess;
            }
            UpdateLevel();
            return true;
        }

        /// <summary>
        /// Three cases: level 1, the level equal to MapType.Battle, and any other level. Each case
        /// sets the background, the arrows, the lock or play icon, and the label colours.
        /// </summary>
        private void UpdateLevel()
        {
            // Level 1 is never locked and shows no left arrow. Its colours are given in 0..255
            // units, for example 143/255 ≈ 0.56.
            if (CurrentLevelChoose == 1)
            {
                uiBehaviour.m_Sprite_Bg1.SetVisible(true);
                uiBehaviour.m_Sprite_Bg2.SetVisible(false);
                uiBehaviour.m_Sprite_Bg3.SetVisible(false);
                uiBehaviour.m_Sprite_Lock.SetVisible(false);
                uiBehaviour.m_Sprite_Play.SetVisible(true);

                uiBehaviour.m_Button_LeftSwitch.SetVisible(false);
                uiBehaviour.m_Button_RightSwitch.SetVisible(true);

                uiBehaviour.m_Label_BestScoreValue.Color = new Color(143.0f / 255, 49.0f / 255, 24.0f / 255);
                uiBehaviour.m_Label_BestScore.Color = new Color(216.0f / 255, 80.0f / 255, 13.0f / 255);
                uiBehaviour.m_Label_BestKillValue.Color = new Color(143.0f / 255, 49.0f / 255, 24.0f / 255);
                uiBehaviour.m_Label_BestKill.Color = new Color(216.0f / 255, 80.0f / 255, 13.0f / 255);
            }
            else if (CurrentLevelChoose == (uint)MapType.Battle)
            {
                // The lock icon replaces the play icon below 50 kills. OnButtonStartPlay refuses
                // to start under the same condition.
                if (PlayerPrefs.GetInt("killtotal") < 50)
                {
                    uiBehaviour.m_Sprite_Lock.SetVisible(true);
                    uiBehaviour.m_Sprite_Play.SetVisible(false);
                }
                else
                {
                    uiBehaviour.m_Sprite_Lock.SetVisible(false);
                    uiBehaviour.m_Sprite_Play.SetVisible(true);
                }
                uiBehaviour.m_Sprite_Bg1.SetVisible(false);
                uiBehaviour.m_Sprite_Bg2.SetVisible(false);

                uiBehaviour.m_Sprite_Bg3.SetVisible(true);
                uiBehaviour.m_Button_LeftSwitch.SetVisible(true);
                uiBehaviour.m_Button_RightSwitch.SetVisible(false);

                uiBehaviour.m_Label_BestScoreValue.Color = new Color(249.0f / 255, 1.0f, 157.0f / 255);
                uiBehaviour.m_Label_BestScore.Color = new Color(1.0f, 216.0f / 255, 0f);
                uiBehaviour.m_Label_BestKillValue.Color = new Color(249.0f / 255, 1.0f, 157.0f / 255);
                uiBehaviour.m_Label_BestKill.Color = new Color(1.0f, 216.0f / 255, 0f);
            }
            else
            {
                if (PlayerPrefs.GetInt("killtotal") < 50)
                {
                    uiBehaviour.m_Sprite_Lock.SetVisible(true);
                    uiBehaviour.m_Sprite_Play.SetVisible(false);
                }
                else
                {
                    uiBehaviour.m_Sprite_Lock.SetVisible(false);
                    uiBehaviour.m_Sprite_Play.SetVisible(true);
                }
                uiBehaviour.m_Sprite_Bg1.SetVisible(false);
                uiBehaviour.m_Sprite_Bg2.SetVisible(true);
                uiBehaviour.m_Sprite_Bg3.SetVisible(false);
                uiBehaviour.m_Button_LeftSwitch.SetVisible(true);
                uiBehaviour.m_Button_RightSwitch.SetVisible(true);

                uiBehaviour.m_Label_BestScoreValue.Color = new Color(141.0f / 255, 249.0f / 255, 1.0f);
                uiBehaviour.m_Label_BestScore.Color = new Color(53.0f / 255, 200.0f / 255, 1.0f);
                uiBehaviour.m_Label_BestKillValue.Color = new Color(141.0f / 255, 249.0f / 255, 1.0f);
                uiBehaviour.m_Label_BestKill.Color = new Color(53.0f / 255, 200.0f / 255, 1.0f);
            }
        }

        /// <summary>
        /// The add-coin and free-coin buttons open the same ad dialog and differ only in the
        /// RewardVideoType passed.
        /// </summary>
        private bool OnAddCoinButtonClicked(IXUIObject uiObject)
        {
            DlgADTips.singleton.SetType(RewardVideoType.AddCoin);
            DlgADTips.singleton.SetVisible(true);
            return true;
        }

        /// <summary>
        /// Opens the store and hides this dialog. An open language dropdown is closed first, so it
        /// is not still open when the dialog is shown again.
        /// </summary>
        private bool OnButtonGoShop(IXUIObject uiObject)
        {
            DlgStore.singleton.SetVisible(true);
            if (m_configVisible)
            {
                SetConfigVisible(false);
            }
            SetVisible(false);
            return true;
        }

        private bool OnButtonStartPlay(IXUIObject uiObject)
        {
            // Levels 2 and Battle need 50 kills. A locked click just returns without starting
            // anything.
            if ((CurrentLevelChoose == 2 || CurrentLevelChoose == (uint)MapType.Battle) && PlayerPrefs.GetInt("killtotal") < 50)
            {
                return true;
            }
            PluginToolWrapper.singleton.ToggleUMEventInFirst("event_firstPlayClick", "event_firstPlayClick");
            LoadBattleScene();
            return true;
        }

        /// <summary>
        /// Toggles the language dropdown open or closed.
        /// </summary>
        private bool OnButtonConfigClick(IXUIObject uiObject)
        {
            SetConfigVisible(!m_configVisible);
            return true;
        }

        private bool OnButtonChineseClick(IXUIObject uiObject)
        {
            LanguageManager.singleton.configLanguage = SystemLanguage.ChineseSimplified;
            SetConfigVisible(false);
            // Re-running OnShow redraws every label and logo in the newly chosen language.
            OnShow();
            return true;
        }

        private bool OnButtonEnglishClick(IXUIObject uiObject)
        {
            LanguageManager.singleton.configLanguage = SystemLanguage.English;
            SetConfigVisible(false);
            OnShow();
            return true;
        }

        /// <summary>
        /// Hides the lock tip sprite and the locked label two seconds after it is started.
        /// </summary>
        private IEnumerator CloseTip()
        {
            yield return new WaitForSeconds(2);
            uiBehaviour.m_Sprite_LockTips.SetVisible(false);
            uiBehaviour.m_Label_Locked.SetVisible(false);
        }

        /// <summary>
        /// Fills in a random name. Once 5 or more clicks have accumulated, an ad is ready and the
        /// Rename cooldown allows it, it shows a reward video and resets the count.
        /// </summary>
        private bool OnButton_RandomNameClick(IXUIObject uiObject)
        {
            uiBehaviour.m_Input_Name.SetText(NameConfigMgr.singleton.GetRandomName());
            m_RenameButtonClickCount++;
            // If no ad is ready, the count keeps growing past 5, so the first click after an ad
            // becomes ready triggers it.
            if (m_RenameButtonClickCount >= 5 && PluginToolWrapper.singleton.HeyzapSDK_IsRewardVideoAdReady() && UserBaseData.singleton.CanShowRewardVieo(RewardVideoType.Rename))
            {
                // A null success callback is registered, so this video grants no reward. Its show
                // time is still recorded for the Rename cooldown.
                PluginToolWrapper.singleton.RegisterHeyzapSDKWatchRewardVideoAdSuccessCallBack(null);
                PluginToolWrapper.singleton.HeyzapSDK_ShowRewardVideoAd();
                UserBaseData.singleton.SetLastRewardVideoTime(RewardVideoType.Rename, UserBaseData.singleton.GetLocalTime());
                m_RenameButtonClickCount = 0;
            }
            return true;
        }

        /// <summary>
        /// Opens a store or rating page chosen by the runtime platform: Android, iPhone, or a
        /// fallback for everything else.
        /// </summary>
        private bool OnButtonAppraiseClick(IXUIObject uiObject)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.arenagame");
            }else if(Application.platform==RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL("http://www.apple.com/cn/itunes/charts/");
            }
            else
            {
                Application.OpenURL("https://www.baidu.com/");
            }
            return true;
        }
        /// <summary>
        /// Opens the feedback form in the external browser.
        /// </summary>
        private bool OnButtonFankuiClick(IXUIObject uiObject)
        {
            Application.OpenURL("https://forms.example/feedback");
            return true;
        }
        /// <summary>
        /// Opens the game's Facebook page in the external browser.
        /// </summary>
        private bool OnButtonFBLikeClick(IXUIObject uiObject)
        {
            Application.OpenURL("https://www.facebook.com/ExampleArenaGame");
            return true;
        }

        private bool OnButtonFreeCoinClick(IXUIObject uiObject)
        {

            DlgADTips.singleton.SetType(RewardVideoType.GetFreeCoin);
            DlgADTips.singleton.SetVisible(true);


            return true;
        }

        /// <summary>
        /// Waits the given number of seconds, then redraws the free-coin button from the manager's
        /// state.
        /// </summary>
        IEnumerator DelayRefreshFreeCoinButton(float delaytime)
        {
            yield return new WaitForSeconds(delaytime);
            RefreshFreeCoinButton();
        }



        /// <summary>
        /// Records the claim with FreeCoinManager and redraws both coin buttons. It then adds the
        /// configured CountdownFreeCoin amount to the stored coins and shows the new total.
        /// </summary>
        private void GetADreward()
        {
            FreeCoinManager.singleton.RecordReceive();
            RefreshAddCoin();
            RefreshFreeCoinButton();
            UserDataCenter.singleton.BaseData.coin += ConfigManager.singleton.MyConfigData.CountdownFreeCoin;
            uiBehaviour.m_Label_Coin.SetText(UserDataCenter.singleton.BaseData.coin.ToString());
        }

        /// <summary>
        /// The countdown runs on GameBehaviour.Instance rather than on this dialog.
        /// </summary>
        private void LaunchFreeCoinTimeProgress()
        {
            // GetNextReceiveSeconds is counted down here one unit per second and shown as hours and
            // minutes by FixedUpdate.
            m_countDownFreeCoinTime = FreeCoinManager.singleton.GetNextReceiveSeconds();
            // Only one countdown runs: the previous one is stopped before the new one starts.
            if (m_currentFreeCoinProcess != null)
            {
                GameBehaviour.Instance.StopCoroutine(m_currentFreeCoinProcess);
            }
            m_currentFreeCoinProcess = TimePass();
            GameBehaviour.Instance.StartCoroutine(m_currentFreeCoinProcess);
        }

        /// <summary>
        /// Takes one second off the shared field per real second until it reaches 0. A starting
        /// value of 0 or less ends at once.
        /// </summary>
        private IEnumerator TimePass()
        {
            while (m_countDownFreeCoinTime > 0)
            {
                yield return new WaitForSeconds(1);
                m_countDownFreeCoinTime--;
            }
        }

        /// <summary>
        /// Asks for the player's country once. It skips the request when a "nation" value is
        /// already stored or the device has no network, so a failed lookup is tried again on the
        /// next show.
        /// </summary>
        private void RequestNationalName()
        {
            if (PlayerPrefs.HasKey("nation")) return;
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return;
            }
            GameBehaviour.Instance.StartCoroutine(IGetNationData());
        }

        /// <summary>
        /// Fetches an IP lookup reply and stores its "country" field under the "nation" key. On a
        /// request error nothing is stored.
        /// </summary>
        IEnumerator IGetNationData()
        {
            WWW www = new WWW("http://int.dpool.sina.com.cn/iplookup/iplookup.php?format=js");

            yield return www;

            if (www.error != null)
            {
                yield break;
            }

            string receiveString = www.text;
            // The JSON sits between the last "=" and the last ";". For a body "a={...};" the
            // substring is "{...}".
            int firstPos = receiveString.LastIndexOf("=") + 1;
            string resultJSon = receiveString.Substring(firstPos, receiveString.LastIndexOf(";") - firstPos);

            JsonData jsData = JsonMapper.ToObject(resultJSon);
            // The cast assumes "country" holds a string value.
            PlayerPrefs.SetString("nation", (string)jsData["country"]);
        }

        /// <summary>
        /// Shows the stored coin count as it is, with no animation.
        /// </summary>
        public void RefreshCoins()
        {
            uiBehaviour.m_Label_Coin.SetText(UserDataCenter.singleton.BaseData.coin.ToString());
        }

        /// <summary>
        /// Counts the coin label up from current to target in steps of 10 every 0.05 seconds; the
        /// last step stops at the target, e.g. 0 to 25 ends showing 25.
        /// </summary>
        public IEnumerator DelayRefreshCoins(float delayTime, int current, int target)
        {
            RefreshAddCoin();
            yield return new WaitForSeconds(delayTime);
            while (current < target)
            {
                current = Mathf.Min(current + 10, target);
                uiBehaviour.m_Label_Coin.SetText(current.ToString());
                yield return new WaitForSeconds(0.05f);
            }
        }

        /// <summary>
        /// Shows or hides all four dropdown widgets together and records the state for the toggle
        /// and store handlers.
        /// </summary>
        public void SetConfigVisible(bool visible)
        {
            uiBehaviour.m_Button_ConfigChinese.SetVisible(visible);
            uiBehaviour.m_Button_ConfigEnglish.SetVisible(visible);
            uiBehaviour.m_Sprite_ConfigArrow.SetVisible(visible);
            uiBehaviour.m_Sprite_ConfigBg.SetVisible(visible);

            m_configVisible = visible;
        }

        /// <summary>
        /// Shows or hides the name input, the random-name button and the start button as one group.
        /// </summary>
        private void SetInputNameWindowVisible(bool visible)
        {
            uiBehaviour.m_Button_RandomName.SetVisible(visible);
            uiBehaviour.m_Input_Name.SetVisible(visible);
            uiBehaviour.m_Button_StartPlay.SetVisible(visible);
        }

        /// <summary>
        /// Casts the chosen level to a scene. BattleLevel2 and BattleRoyale both load the
        /// BattleLevel2 scene, and any other value loads nothing. Items are initialised and
        /// StartPlayGame runs in every case.
        /// </summary>
        private void LoadBattleScene()
        {
            switch ((EnumScene)m_currentLevelChoose)
            {
                case EnumScene.BattleLevel1:
                    GameSceneManager.singleton.LoadScene(EnumScene.BattleLevel1, LoadSceneMode.Single);
                    break;
                case EnumScene.BattleLevel2:
                case EnumScene.BattleRoyale:
                    GameSceneManager.singleton.LoadScene(EnumScene.BattleLevel2, LoadSceneMode.Single);
                    break;
            }
            ItemManager.singleton.Init();
            StartPlayGame();
        }

        /// <summary>
        /// Plays the button sound, settles the player name, then either goes through the tutorial
        /// or starts battle directly.
        /// </summary>
        private bool StartPlayGame()
        {
            AudioManager.singleton.Play("but_play");
            string playerName = uiBehaviour.m_Input_Name.GetText();
            // An empty field or the "NickName" text gets a random name in the input. That name is
            // not written to BaseData.name; only a name the player typed is saved there.
            if (string.IsNullOrEmpty(playerName) || "NickName".Equals(playerName))
            {
                playerName = NameConfigMgr.singleton.GetRandomName();
                uiBehaviour.m_Input_Name.SetText(playerName);
            }
            else
            {
                UserDataCenter.singleton.BaseData.name = playerName;
            }

            // Players who have not finished the tutorial get the loading screen, and the tutorial
            // opens from SceneLoadedEvent. Auto-test runs skip this and go straight to battle.
            if (!UserDataCenter.singleton.BaseData.isTutorialFinish && !GameBehaviour.Instance.autoTest)
            {
                PluginToolWrapper.singleton.ToggleUMEvent("event_tutorial");
                GameSceneManager.singleton.RegisterSceneLoadedEvent(SceneLoadedEvent);
                DlgLoading.singleton.SetVisible(true);
                SetVisible(false);
                return true;
            }
            // Reached only when the tutorial branch did not return early.
            GameStateMachine.GetInstance().ChangeState(EnumStateType.GameStateBattle);
            return true;
        }
        /// <summary>
        /// Fills the localised texts for the three free-coin states.
        /// </summary>
        private void InitFreeCoinButtonLabel()
        {
            uiBehaviour.m_Label_CanReceive.SetText(LanguageManager.singleton.GetLabelById(111));
            uiBehaviour.m_Label_NextInFreeCoin.SetText(LanguageManager.singleton.GetLabelById(110));
            uiBehaviour.m_Label_Tomorrow.SetText(LanguageManager.singleton.GetLabelById(112));
        }

        /// <summary>
        /// Both coin buttons follow ad readiness. It is called after a reward and before the coin
        /// count-up.
        /// </summary>
        private void RefreshAddCoin()
        {
            if (PluginToolWrapper.singleton.HeyzapSDK_IsRewardVideoAdReady())
                uiBehaviour.m_Button_AddCoin.SetVisible(true);
            else
                uiBehaviour.m_Button_AddCoin.SetVisible(false);

            if (PluginToolWrapper.singleton.HeyzapSDK_IsRewardVideoAdReady())
            {
                uiBehaviour.m_Button_FreeCoin.SetVisible(true);
            }
            else
            {
                uiBehaviour.m_Button_FreeCoin.SetVisible(false);
            }
        }
        /// <summary>
        /// Sets the free coin button for the current FreeCoinManager state; NONRECEIVE also starts a
        /// new countdown.
        /// </summary>
        private void RefreshFreeCoinButton()
        {
            switch (FreeCoinManager.singleton.GetState())
            {
                case FreeCoinState.NONRECEIVE:
                    uiBehaviour.m_Button_FreeCoin.SetEnable(false);
                    uiBehaviour.m_Label_Tomorrow.SetVisible(false);
                    uiBehaviour.m_Sprite_NoReceive.SetVisible(true);
                    uiBehaviour.m_Label_CanReceive.SetVisible(false);
                    uiBehaviour.m_Sprite_CanReceive.SetVisible(false);
                    uiBehaviour.m_Label_NextInFreeCoin.SetVisible(true);
                    uiBehaviour.m_Label_FreeCoinTime.SetVisible(true);
                    LaunchFreeCoinTimeProgress();
                    break;
                case FreeCoinState.CANRECEIVE:
                    uiBehaviour.m_Button_FreeCoin.SetEnable(true);
                    uiBehaviour.m_Label_Tomorrow.SetVisible(false);
                    uiBehaviour.m_Sprite_NoReceive.SetVisible(false);
                    uiBehaviour.m_Label_CanReceive.SetVisible(true);
                    uiBehaviour.m_Sprite_CanReceive.SetVisible(true);
                    uiBehaviour.m_Label_NextInFreeCoin.SetVisible(false);
                    uiBehaviour.m_Label_FreeCoinTime.SetVisible(false);
                    break;
                case FreeCoinState.RECEIVEEND:
                    uiBehaviour.m_Button_FreeCoin.SetEnable(false);
                    uiBehaviour.m_Label_Tomorrow.SetVisible(true);
                    uiBehaviour.m_Sprite_NoReceive.SetVisible(true);
                    uiBehaviour.m_Label_CanReceive.SetVisible(false);
                    uiBehaviour.m_Sprite_CanReceive.SetVisible(false);
                    uiBehaviour.m_Label_NextInFreeCoin.SetVisible(true);
                    uiBehaviour.m_Label_FreeCoinTime.SetVisible(false);
                    break;
            }
        }


        /// <summary>
        /// Runs once the battle scene has loaded after a first-time start. It swaps the loading
        /// screen for the tutorial and unregisters itself so it fires only once.
        /// </summary>
        private void SceneLoadedEvent(int level)
        {
            DlgLoading.singleton.SetVisible(false);
            DlgTutorial.singleton.SetVisible(true);
            GameSceneManager.singleton.UnRegisterSceneLoadedEvent(SceneLoadedEvent);
        }
    }
}
