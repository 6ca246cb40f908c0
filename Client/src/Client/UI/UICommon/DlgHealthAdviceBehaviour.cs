/*
 * A dialog behaviour that binds no widgets; its Init only runs the base setup.
 */
using Client.UI.UICommon;
using UILib.Export;
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI.UICommon {
	public class DlgHealthAdviceBehaviour : DlgBehaviourBase
	{

		public override void Init()
		{
			base.Init();
		}
	}
}
