/*
 * End-of-match settlement. OnShow clears players, fills rank, score and kill labels, and computes
 * a bonus score with GetScore. DataBonusManager maps that score to a base coin amount and a random
 * multiplier. The ShowCoinAndBonus coroutine counts up the base coins, then sets isShow so Update
 * rolls the multiplier digits, then counts up the total. Holding the mouse skips the count and
 * shows the buttons. Gain credits m_totalCoin, saves and moves on to DlgGameEnd. The AD button
 * doubles m_totalCoin through the video callback. The coroutine and Update share m_coroutine to
 * decide which of them calls ShowButton.
 */
using System.Collections;
using Client.Common;
using Client.Data.User;
using Client.GameMain;
using Client.Player;
using Client.UI.UICommon;
using Common;
using UnityEngine;

namespace Client.UI
{
    public class DlgSettlement : DlgBase<DlgSettlement, DlgSettlementBehaviour>
    {
        /// <summary>
        /// Bonus score from GetScore, used to look up coins. It is not the player's Point shown in
        /// the score label.
        /// </summary>
        uint m_score = 0;
        /// <summary>
        /// Rank written by GetTopPointPlayer, displayed, and read by GetScore.
        /// </summary>
        int m_rank = 0;
        /// <summary>
        /// Base coin amount from the bonus table, counted up first on screen.
        /// </summary>
        uint m_basicCoin = 0;
        /// <summary>
        /// Random multiplier from the bonus table. Update reveals it as the final rolled digit.
        /// </summary>
        int m_bonusMultiple = 0;
        /// <summary>
        /// Base coins times the multiplier. It is doubled by a video reward, and it is the amount
        /// Gain credits.
        /// </summary>
        int m_totalCoin = 0;
        /// <summary>
        /// Remaining roll passes. Each wrap of m_Label_Bonus uses one, and OnShow resets the count
        /// to 8.
        /// </summary>
        int totalRound = 8;
        /// <summary>
        /// Gates the roll animation in Update. It is false on show and set true by
        /// ShowCoinAndBonus.
        /// </summary>
        bool isShow = false;
        /// <summary>
        /// Roll speed in local units per second. OnShow resets it to 300, so the initial 800 never
        /// drives the roll.
        /// </summary>
        float speed = 800;
        /// <summary>
        /// Handle of the running total-coin count. It is null when no count is running or the count
        /// was skipped.
        /// </summary>
        IEnumerator m_coroutine = null;

        /// <summary>
        /// Time of the last granted video reward, used for the same 5-second throttle as in the ad
        /// dialog.
        /// </summary>
        float lastADTime = 0;

        public override string fileName
        {
            get { return "DlgSettlement"; }
        }

        public override uint Type
        {
            get
            {
                return (uint)UIType.Fixed;
            }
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
            totalRound = 8;
            isShow = false;
            speed = 300f;
            Singleton<PlayerManager>.singleton.RemoveAllPlayerObj();
            DlgBase<DlgJoyStick, DlgJoyStickBehaviour>.singleton.Init();
            DlgBase<DlgKillShow, DlgKillShowBehaviour>.singleton.SetVisible(false);
            DlgBase<DlgContinue, DlgContinueBehaviour>.singleton.SetVisible(false);
            uiBehaviour.m_Label_Result.SetText(Singleton<LanguageManager>.singleton.GetLabelById(75));//result
            uiBehaviour.m_Label_Gain.SetText(Singleton<LanguageManager>.singleton.GetLabelById(78));
            uiBehaviour.m_Label_Rank.SetText(Singleton<LanguageManager>.singleton.GetLabelById(9)); //Rank
            uiBehaviour.m_Label_Score.SetText(Singleton<LanguageManager>.singleton.GetLabelById(13));// Score
            uiBehaviour.m_Label_Kill.SetText(Singleton<LanguageManager>.singleton.GetLabelById(12)); //Kill
            uiBehaviour.m_Label_ScoreValue.SetText(PlayerRole.singleton.Point.ToString());
            uiBehaviour.m_Label_KillValue.SetText(PlayerRole.singleton.KillCount.ToString());
            Singleton<PlayerManager>.singleton.GetTopPointPlayer(1, ref m_rank);
            uiBehaviour.m_Label_RankValue.SetText(m_rank.ToString());
            // This must follow GetTopPointPlayer, because GetScore reads m_rank.
            m_score = GetScore();
            int rank = 0;

            Debug.Log("Score:" + m_score);
            // Under autoTest the dialog collects immediately. It credits whatever m_totalCoin
            // currently holds, because this show has not yet computed a value.
            if (GameBehaviour.Instance.autoTest)
            {
                OnButtonGainClicked(null);
                return;
            }
            try
            {
                // The tier returned through rank chooses the multiplier row. UnityEngine's integer
                // Random.Range(1, 101) yields 1 to 100 inclusive.
                m_basicCoin = global::Game.DataBonusManager.Instance.GetBasicBonus(m_score, out rank);
                Debug.Log("Basic Coin:" + m_basicCoin);
                m_bonusMultiple = global::Game.DataBonusManager.Instance.GetRandomMultiple(rank, Random.Range(1, 101));
                Debug.Log("Multiple:" + m_bonusMultiple);
                // For example, a base of 12 and a multiplier of 3 give 36 coins.
                m_totalCoin = (int)m_basicCoin * m_bonusMultiple;
                uiBehaviour.m_Sprite_Rank.SetSprite(global::Game.DataBonusManager.Instance.GetRankName(rank));
                uiBehaviour.m_Sprite_Rank.CachedGameObject.GetComponent<Animation>().Play();
                GameBehaviour.Instance.StartCoroutine(ShowCoinAndBonus());
            }
            catch (System.Exception exception)
            {
                Debug.Log(exception.ToString());
            }
        }

        protected override void OnRefresh()
        {
            base.OnRefresh();

        }

        public override void RegisterEvent()
        {
            uiBehaviour.m_Button_Gain.RegisterClickEventHandler(OnButtonGainClicked);
            uiBehaviour.m_Button_AD.RegisterClickEventHandler(OnButtonADClicked);
        }
        private bool OnButtonADClicked(IXUIObject uiobject)
        {
            // The callback is registered before the video starts, so its success reaches
            // GetADreward.
            norleTia.Platform.PluginToolWrapper.singleton.RegisterHeyzapSDKWatchRewardVideoAdSuccessCallBack(GetADreward);
            norleTia.Platform.PluginToolWrapper.singleton.HeyzapSDK_ShowRewardVideoAd();
            // The AD button hides after one use, and Gain slides to x 0 with its y and z kept.
            uiBehaviour.m_Button_AD.SetVisible(false);
            uiBehaviour.m_Button_Gain.CachedTransform.localPosition = new Vector3(0, uiBehaviour.m_Button_Gain.CachedTransform.localPosition.y, uiBehaviour.m_Button_Gain.CachedTransform.localPosition.z);
            return true;
        }

        private void GetADreward()
        {
            if (lastADTime != 0)
            {
                // Success callbacks less than 5 seconds after the previous granted one are
                // ignored.
                if (Time.time - lastADTime < 5)
                    return;
            }
            // The count resumes from the old total, so 36 becomes 72 and counts 37 to 72. It is
            // not stored in m_coroutine, so a mouse press does not skip it.
            int previousTotal = m_totalCoin;
            m_totalCoin *= 2;
            lastADTime = Time.time;
            GameBehaviour.Instance.StartCoroutine(ShowTotalCoin(previousTotal));
        }

        bool OnButtonGainClicked(IXUIObject uiobject)
        {
            // The credit is whatever m_totalCoin holds at the click, including a doubling if the
            // callback already arrived.
            UserDataCenter.singleton.BaseData.coin += m_totalCoin;
            UserDataCenter.singleton.Save();
            SetVisible(false);
            DlgBase<DlgGameEnd, DlgGameEndBehaviour>.singleton.SetVisible(true);
            UnLoad();
            return true;
        }

        /// <summary>
        /// Adds fixed points per achievement. Rank 3 or better gives 5, legend 5, triple 2, quadra
        /// 3, penta 4, 5 or more kills 1, and 10 or more kills another 5. Example: rank 2 with a
        /// triple kill and 6 kills gives 5 + 2 + 1 = 8. At most it gives 25.
        /// </summary>
        uint GetScore()
        {
            uint resScore = 0;
            if (m_rank <= 3)
            {
                resScore += 5;
            }
            if (Player.PlayerRole.singleton.PlayerBase.Islegend)
            {
                resScore += 5;
            }
            if (Player.PlayerRole.singleton.PlayerBase.IsTriplekill)
            {
                resScore += 2;
            }
            if (Player.PlayerRole.singleton.PlayerBase.IsQuadrakill)
            {
                resScore += 3;
            }
            if (Player.PlayerRole.singleton.PlayerBase.IsPentakill)
            {
                resScore += 4;
            }
            if (Player.PlayerRole.singleton.KillCount >= 5)
            {
                resScore += 1;
            }
            if (Player.PlayerRole.singleton.KillCount >= 10)
            {
                resScore += 5;
            }
            return resScore;
        }


        IEnumerator ShowCoinAndBonus()
        {
            // The timeline runs 0.5 s pause, base count at 0.02 s per coin, 0.5 s pause, roll
            // start, then 3.5 s of rolling before the total count.
            yield return new WaitForSeconds(0.5f);
            int tempBasicCoin = 0;
            while (tempBasicCoin < m_basicCoin)
            {

                tempBasicCoin++;
                uiBehaviour.m_Label_Coin.SetText(tempBasicCoin.ToString());
                yield return new WaitForSeconds(0.02f);
            }
            yield return new WaitForSeconds(0.5f);
            isShow = true;
            yield return new WaitForSeconds(3.5f);
            // The handle is stored before starting, so Update can stop this count on a mouse
            // press. The yield waits for the count to finish.
            m_coroutine = ShowTotalCoin(0);
            yield return GameBehaviour.Instance.StartCoroutine(m_coroutine);
            // A null handle means Update already skipped the count and called ShowButton. Checking
            // it keeps the buttons from being shown twice.
            if (m_coroutine != null)
            {
                ShowButton();
                m_coroutine = null;
            }
        }

        void ShowButton()
        {
            // Both buttons start at half scale and tween to full size over 0.1.
            uiBehaviour.m_Button_Gain.CachedTransform.localScale = Vector3.one * 0.5f;
            uiBehaviour.m_Button_AD.CachedTransform.localScale = Vector3.one * 0.5f;
            uiBehaviour.m_Button_Gain.SetVisible(true);
            // The AD button appears only when a video is ready. Otherwise Gain is centred at x 0
            // on its own.
            if (norleTia.Platform.PluginToolWrapper.singleton.HeyzapSDK_IsRewardVideoAdReady())
            {
                uiBehaviour.m_Button_AD.SetVisible(true);
                UIManager.singleton.BeginTweenScale(uiBehaviour.m_Button_AD.CachedGameObject, 0.1f, new Vector3(1, 1, 1));
            }
            else
            {
                uiBehaviour.m_Button_Gain.CachedTransform.localPosition = new Vector3(0, uiBehaviour.m_Button_Gain.CachedTransform.localPosition.y, uiBehaviour.m_Button_Gain.CachedTransform.localPosition.z);
            }
            UIManager.singleton.BeginTweenScale(uiBehaviour.m_Button_Gain.CachedGameObject, 0.1f, new Vector3(1, 1, 1));
        }

        /// <summary>
        /// Counts up by one from tempCoin to m_totalCoin, one step per 0.02 s. It does nothing when
        /// tempCoin is already at or above the total.
        /// </summary>
        IEnumerator ShowTotalCoin(int tempCoin)
        {
            while (tempCoin < m_totalCoin)
            {
                tempCoin++;
                uiBehaviour.m_Label_TotalCoin.SetText(tempCoin.ToString());
                yield return new WaitForSeconds(0.02f);

            }
        }
        public override void Update()
        {
            // GetMouseButton is true while the button is held. The skip only acts while a total
            // count is stored, not during the earlier base count or the 3.5 s roll wait.
            if (Input.GetMouseButton(0))
            {
                if (m_coroutine != null)
                {
                    GameBehaviour.Instance.StopCoroutine(m_coroutine);
                    m_coroutine = null;
                    uiBehaviour.m_Label_TotalCoin.SetText(m_totalCoin.ToString());
                    ShowButton();
                }
            }
            if (!isShow)
                return;
            // Both labels scroll up together. When one reaches y 45 it wraps to -50 with a random
            // digit from 1 to 9, because the integer Range excludes 10.
            if (totalRound > 0)
            {
                uiBehaviour.m_Label_Bonus.CachedTransform.localPosition += Vector3.up * Time.deltaTime * speed;
                uiBehaviour.m_Label_Bonus1.CachedTransform.localPosition += Vector3.up * Time.deltaTime * speed;
                if (uiBehaviour.m_Label_Bonus.CachedTransform.localPosition.y >= 45)
                {
                    uiBehaviour.m_Label_Bonus.CachedTransform.localPosition = Vector3.up * (-50);
                    uiBehaviour.m_Label_Bonus.SetText(UnityEngine.Random.Range(1, 10).ToString());
                    totalRound--;
                }
                if (uiBehaviour.m_Label_Bonus1.CachedTransform.localPosition.y >= 45)
                {
                    uiBehaviour.m_Label_Bonus1.CachedTransform.localPosition = Vector3.up * (-50);
                    // The second label shows the real multiplier on its wrap while totalRound is
                    // 1, so that value is what lands.
                    if (totalRound == 1)
                        uiBehaviour.m_Label_Bonus1.SetText(m_bonusMultiple.ToString());
                    else
                        uiBehaviour.m_Label_Bonus1.SetText(UnityEngine.Random.Range(1, 10).ToString());
                }
                // During the last two passes the speed drops by 250 per second until it is no
                // longer above 100.
                if (totalRound < 3)
                {
                    if (speed > 100)
                        speed -= 250 * Time.deltaTime;
                }
            }
            else
            {
                if (uiBehaviour.m_Label_Bonus1.CachedTransform.localPosition.y != -5)
                {
                    // After the rolls, the second label eases to y -5 at up to 20 units per
                    // second. Min stops it overshooting, so from y -2 a step moves at most 3.
                    float childSpeed = Mathf.Min(Time.deltaTime * 20, Mathf.Abs(-5 - uiBehaviour.m_Label_Bonus1.CachedTransform.localPosition.y));
                    if (uiBehaviour.m_Label_Bonus1.CachedTransform.localPosition.y > -5)
                        uiBehaviour.m_Label_Bonus1.CachedTransform.localPosition -= Vector3.up * childSpeed;
                    else if (uiBehaviour.m_Label_Bonus1.CachedTransform.localPosition.y < -5)
                        uiBehaviour.m_Label_Bonus1.CachedTransform.localPosition += Vector3.up * childSpeed;
                }
            }
        }
    }
}
