/*
 * Wraps screen recording through the platform plugin: start, stop, and show a share view of the
 * result. Init marks recording as supported only on iPhone and the macOS editor. The other methods
 * call the plugin without checking that flag themselves.
 */
using UnityEngine;
using System.Collections;

using Common;
using norleTia.Platform;

namespace Client.Game.LogicMoudle.ReplayKit
{
    /// <summary>
    /// 视频录制
    /// </summary>
    class ReplayKitManager : Singleton<ReplayKitManager>
    {
        private bool m_isSupportReplayKit = false;
        public bool IsSupportReplayKit
        {
            get { return m_isSupportReplayKit; }
        }

        bool m_isRecording = false;
        public bool IsRecording
        {
            // The recording state comes live from the plugin on each read.
            get { return Singleton<PluginToolWrapper>.singleton.ReplayKit_IsRecording(); }
        }

        public void Init()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer
                || Application.platform == RuntimePlatform.OSXEditor)
            {
                m_isSupportReplayKit = true;
            }

            m_isRecording = false;
        }

        public void StartRecord()
        {
            Singleton<PluginToolWrapper>.singleton.ReplayKit_StartRecord();
        }

        public void StopRecord()
        {
            Singleton<PluginToolWrapper>.singleton.ReplayKit_StopRecord();
        }

        public void ShowAndShareRecord()
        {
            Singleton<PluginToolWrapper>.singleton.ReplayKit_ShowAndShareRecord();
        }

        public void StopAndDelayShowRecord()
        {
            StopRecord();

            // The share view opens 2 seconds after stopping, run as a coroutine on
            // GameBehaviour.Instance, which must exist when this is called.
            GameBehaviour.Instance.StartCoroutine(DelayShowAndShareRecord(2.0f));
        }

        IEnumerator DelayShowAndShareRecord(float delaytime)
        {
            yield return new WaitForSeconds(delaytime);

            ShowAndShareRecord();
        }
    }
}
