/*
 * A dialog bound to the layout named "DlgAlert" that reports IsPersist as true; its Init, Reset
 * and RegisterEvent overrides are empty, so it adds no setup, state or event handlers beyond what
 * DlgBase provides.
 */
using UnityEngine;
using Common;
using Client.GameMain;
using Client.Data;
using Client.UI.UICommon;
using norleTia.Audio;
using Utility;

namespace Client.UI
{
    public class DlgAlert : UICommon.DlgBase<DlgAlert, DlgAlertBehaviour>
    {
        #region properties

        public override bool IsPersist
        {
            get
            {
                return true;
            }
        }

        public override string fileName
        {
            get { return "DlgAlert"; }
        }

        #endregion
        #region method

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
    }
}
