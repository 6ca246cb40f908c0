/*
 * Dialog with no show logic or event handlers of its own. It supplies only its fileName and empty
 * overrides, so all display behaviour comes from DlgBase.
 */
using UnityEngine;
using Common;
using Client.UI.UICommon;
using Client.GameMain;
using Client.Data;
using Client.Common;

namespace Client.UI
{
	public class DlgHealthAdvice : DlgBase<DlgHealthAdvice, DlgHealthAdviceBehaviour>
    {
        public override string fileName
        {
            get
            {
                return "DlgHealthAdvice";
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
           
        }
    }
} 
