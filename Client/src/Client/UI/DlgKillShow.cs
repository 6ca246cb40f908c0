/*
 * Runs two separate notice channels on one dialog. Kill notices pass through EnqueueShowInfo into
 * a queue, and Update shows the front notice in the list's first row. Update sets the text and
 * fade from the notice's StartTime, then dequeues it when its time is up and restarts the clock
 * for the next notice. Each of the three tips plays its own tween when shown. When the tween
 * finishes, its handler hides the label, resets the tween and moves the label back to a position
 * that OnShow saved.
 */
using System.Collections.Generic;
using UnityEngine;
using Utility.Export;
using Client.UI.UICommon;
using Client.BattleTip;
using Client.GameMain;

namespace Client.UI
{
    /// <summary>
    /// Shows queued kill notices one at a time, each for 2 seconds, and short skill tips that hide
    /// themselves and return to their start position when the tween ends.
    /// </summary>
    public class DlgKillShow : DlgBase<DlgKillShow, DlgKillShowBehaviour>
    {
        public override string fileName
        {
            get
            {
                return @"DlgKillShow";
            }
        }

        #region override

        public override void Init()
        {
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Notices queued while the dialog was hidden are dropped here, so only those queued
            // after showing appear.
            m_queue.Clear();
            // Every row starts hidden, and Update then only ever shows or hides row 0.
            for (int i = 0; i < uiBehaviour.m_List_Show.Count;++i )
            {
                IXUIListItem uiListItem = uiBehaviour.m_List_Show.GetItemByIndex(i);
                uiListItem.SetVisible(false);
            }

            // Tip texts come from the language tables: two are looked up by description and the
            // unused-item tip by id.
            uiBehaviour.m_FireSkillTipLabel.SetText(LanguageManager.singleton.GetLabelByDesc(@"NotYet"));
            uiBehaviour.m_RunSkillTipLabel.SetText(LanguageManager.singleton.GetLabelByDesc(@"NoPower"));
            uiBehaviour.m_UnUseTipLabel.SetText(LanguageManager.singleton.GetLabelById(49));

            // Start positions are saved here so each tip can be moved back after its tween moves
            // it.
            m_FireSkillPos = uiBehaviour.m_FireSkillTipLabel.CachedTransform.position;
            m_RunSkillPos = uiBehaviour.m_RunSkillTipLabel.CachedTransform.position;
        }


        public override void Reset()
        {
        }

        public override void RegisterEvent()
        {

        }
        #endregion

        public void ShowRunSkillTip()
        {
            ITweenHelper tweenHelper = uiBehaviour.m_RunSkillTipLabel.CachedGameObject.GetComponent<ITweenHelper>();
            if (null != tweenHelper)
            {
                // A handler is added every time a tip is shown.
                tweenHelper.RegisterFinishedEventHandler(OnRunTipFinished);
                uiBehaviour.m_RunSkillTipLabel.SetVisible(true);
                tweenHelper.SetEnable(true);
                tweenHelper.Play(true);
            }
        }

        public void ShowFireSkillTip()
        {
            ITweenHelper tweenHelper = uiBehaviour.m_FireSkillTipLabel.CachedGameObject.GetComponent<ITweenHelper>();
            if (null != tweenHelper)
            {
                tweenHelper.RegisterFinishedEventHandler(OnFireTipFinished);
                uiBehaviour.m_FireSkillTipLabel.SetVisible(true);
                tweenHelper.SetEnable(true);
                tweenHelper.Play(true);
            }
        }

        public void ShowUnUseItemTip()
        {
            ITweenHelper tweenHelper = uiBehaviour.m_UnUseTipLabel.CachedGameObject.GetComponent<ITweenHelper>();
            if (null != tweenHelper)
            {
                tweenHelper.RegisterFinishedEventHandler(OnUnUseTipFinished);
                uiBehaviour.m_UnUseTipLabel.SetVisible(true);
                tweenHelper.SetEnable(true);
                tweenHelper.Play(true);
            }
        }

        public void OnFireTipFinished()
        {
            uiBehaviour.m_FireSkillTipLabel.SetVisible(false);
            // Resetting the tween and restoring the saved position leave the label ready for the
            // next call to ShowFireSkillTip, which plays it from the start.
            uiBehaviour.m_FireSkillTipLabel.CachedGameObject.GetComponent<ITweenHelper>().Reset();
            uiBehaviour.m_FireSkillTipLabel.CachedTransform.position = m_FireSkillPos;
        }

        public void OnRunTipFinished()
        {

            uiBehaviour.m_RunSkillTipLabel.SetVisible(false);
            uiBehaviour.m_RunSkillTipLabel.CachedGameObject.GetComponent<ITweenHelper>().Reset();
            uiBehaviour.m_RunSkillTipLabel.CachedTransform.position = m_RunSkillPos;
        }

        public void OnUnUseTipFinished()
        {

            uiBehaviour.m_UnUseTipLabel.SetVisible(false);
            uiBehaviour.m_UnUseTipLabel.CachedGameObject.GetComponent<ITweenHelper>().Reset();
            // This tip is moved back to the run tip's saved position.
            uiBehaviour.m_UnUseTipLabel.CachedTransform.position = m_RunSkillPos;
        }

        /// <summary>
        /// These hold the positions that OnShow saved and stay zero vectors until the dialog is
        /// first shown.
        /// </summary>
        private Vector3 m_FireSkillPos = Vector3.zero;
        private Vector3 m_RunSkillPos = Vector3.zero;

        /// <summary>
        /// A first-in, first-out list of notices, written by EnqueueShowInfo and read and drained
        /// only by Update.
        /// </summary>
        private Queue<KillTipInfo> m_queue = new Queue<KillTipInfo>();
        private IXLog m_log = XLog.GetLog<DlgKillShow>();

        public void EnqueueShowInfo(KillTipInfo killShowInfo)
        {
            // For the first notice, StartTime is whatever the caller set. Notices behind it get
            // StartTime reset to the current time when they reach the front.
            m_queue.Enqueue(killShowInfo);
        }

        public override void Update()
        {
            base.Update();
            
            // Only the first list row is used. If there is no row, Update returns early and the
            // queue is never drained.
            IXUIListItem uiListItem = uiBehaviour.m_List_Show.GetItemByIndex(0);

            if (null == uiListItem)
            {
                return;
            }

            // On an empty queue the row is left as it is; it was already hidden when the last
            // notice was dequeued or in OnShow.
            if (m_queue.Count == 0)
            {
                return;
            }
            // Peek rather than Dequeue keeps the notice at the front across frames until its 2
            // seconds have passed.
            KillTipInfo killTipInfo = m_queue.Peek();
            if (killTipInfo != null)
            {
                // Alpha is the seconds since the notice started, so it fades in over the first
                // second and stays at full for the second.
                if (Time.time - killTipInfo.StartTime < 2.0f)
                {
                    IXUILabel killShowLabel = uiListItem.GetUIObject(@"Label") as IXUILabel;
                    IXUILabel killTitleLabel = uiListItem.GetUIObject(@"TitleLabel") as IXUILabel;
                    uiListItem.SetVisible(true);
                    if (killShowLabel != null)
                    {
                        killShowLabel.SetText(killTipInfo.tipContent);
                        killTitleLabel.SetText(killTipInfo.titleContent);
                        // For example, 0.5 seconds after StartTime both labels have alpha 0.5.
                        killShowLabel.Alpha = Time.time - killTipInfo.StartTime;
                        killTitleLabel.Alpha = Time.time - killTipInfo.StartTime;
                    }
                }
                else
                {

                    // The row is hidden and the notice dequeued in the same frame. The next
                    // notice, with its clock reset below, shows from the following frame.
                    uiListItem.SetVisible(false);
                    m_queue.Dequeue();
                    if (m_queue.Count > 0)
                    {
                        // The next notice's clock starts now, not when it was queued, so queued
                        // notices each get their full 2 seconds.
                        m_queue.Peek().StartTime = Time.time;
                    }
                }
            }
            else
            {
                // A null entry at the front only hides the row, and the entry stays queued.
                uiListItem.SetVisible(false);
            }
        }
    }
}
