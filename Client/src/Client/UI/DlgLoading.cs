/*
 * Shows a loading screen with text from language label 57, and each frame sets the bar and percent
 * label from the scene manager's loading progress.
 */
using Client;
using Client.UI.UICommon;
using Client.Scene;
using Client.UI;
using Client.GameMain;
using UnityEngine;

namespace Client.UI
{
    public class DlgLoading : DlgBase<DlgLoading, DlgLoadingBehaviour>
    {
        public override string fileName
        {
            get
            {
                return @"DlgLoading";
            }
        }

        #region override

        public override void Init()
        {
        }

        public override void Reset()
        {
        }

        public override void RegisterEvent()
        {

        }

        #endregion

        protected override void OnShow()
        {
            base.OnShow();
            uiBehaviour.m_Label_loading.SetText(LanguageManager.singleton.GetLabelById(57));
        }

        public override void Update()
        {
            uiBehaviour.m_Progress_loading.value = GameSceneManager.singleton.GetLoadingProgress();
            // The progress is multiplied by 100 and cast to int, which truncates, so 0.457 shows
            // "45 %".
            uiBehaviour.m_Label_loadingProgress.SetText(((int)(GameSceneManager.singleton.GetLoadingProgress() * 100)).ToString() + " %");
        }
    }
}
