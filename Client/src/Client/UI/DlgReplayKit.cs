/*
 * Single record/stop toggle for screen recording. OnShow resets to the idle look and starts an
 * endless coroutine on GameBehaviour. Every 0.5 s that coroutine copies
 * ReplayKitManager.IsRecording into m_buttonState and the record/stop sprites. A click starts or
 * stops recording based on m_buttonState. The loop keeps running until StopCoroutine is called.
 */
using System.Collections;
using Client.Game.LogicMoudle.ReplayKit;
using Client.GameMain;
using Client.UI.UICommon;
using Common;
using UnityEngine;
using Client.Common;

namespace Client.UI
{
    public class DlgReplayKit : DlgBase<DlgReplayKit, DlgReplayKitBehaviour>
    {
        /// <summary>
        /// Recording state as last seen by the poll. Clicks act on it, so right after an external
        /// change it can lag the manager by up to 0.5 s.
        /// </summary>
        private EnumReplayKitState m_buttonState = EnumReplayKitState.IDLE;
        /// <summary>
        /// Handle of the running poll, kept so StopCoroutine can stop exactly that instance.
        /// </summary>
        IEnumerator m_refreshBtnState = null;
        public override string fileName
        {
            get
            {
                return "DlgReplayKit";
            }
        }


        public override void Init()
        {
        }

        public override void Reset()
        {
        }

        public override void RegisterEvent()
        {
            uiBehaviour.m_Button_Handler.RegisterClickEventHandler(OnButton_HandlerClick);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The idle state and record sprite are forced on show, because the poll's first check
            // comes only after half a second.
            m_buttonState = EnumReplayKitState.IDLE;
            uiBehaviour.m_Sprite_Record.SetVisible(true);
            uiBehaviour.m_Sprite_Stop.SetVisible(false);

            m_refreshBtnState = null;

            m_refreshBtnState = RefreshButtonState();

            if (m_refreshBtnState != null)
            {
                GameBehaviour.Instance.StartCoroutine(m_refreshBtnState);
            }
        }

        public void StopCoroutine()
        {
            if (m_refreshBtnState != null)
            {
                GameBehaviour.Instance.StopCoroutine(m_refreshBtnState);
            }
            m_refreshBtnState = null;
        }

        private bool OnButton_HandlerClick(IXUIObject xuiobject)
        {
            // Any other state makes the click a no-op that still returns handled.
            switch (m_buttonState)
            {
                case EnumReplayKitState.IDLE:
                    {
                        Singleton<ReplayKitManager>.singleton.StartRecord();
                    }
                    break;
                case EnumReplayKitState.RECORDING:
                    {
                        Singleton<ReplayKitManager>.singleton.StopAndDelayShowRecord();
                    }
                    break;
            }
            return true;
        }

        IEnumerator RefreshButtonState()
        {
            while (true)
            {
                // The wait comes before the check, so each pass samples the manager 0.5 s after
                // the previous one.
                yield return new WaitForSeconds(0.5f);

                if (!Singleton<ReplayKitManager>.singleton.IsRecording)
                {
                    m_buttonState = EnumReplayKitState.IDLE;

                    uiBehaviour.m_Sprite_Record.SetVisible(true);
                    uiBehaviour.m_Sprite_Stop.SetVisible(false);
                }
                else
                {
                    m_buttonState = EnumReplayKitState.RECORDING;

                    uiBehaviour.m_Sprite_Record.SetVisible(false);
                    uiBehaviour.m_Sprite_Stop.SetVisible(true);
                }
            }
        }
    }
}
