/*
 * Binds two language buttons and their labels to fields in Init. It uses the same lookup, cast and
 * logged fallback to WidgetFactory that is used for every widget field here, and runs base.Init
 * first.
 */
using Client.UI.UICommon;
using UILib.Export;
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI.UICommon {
	public class DlgConfigBehaviour : DlgBehaviourBase
	{
		public IXUIButton m_Button_Chinese = null;
		public IXUILabel m_Label_Chinese = null;
		public IXUIButton m_Button_English = null;
		public IXUILabel m_Label_English = null;

		public override void Init()
		{
			base.Init();
			this.m_Button_Chinese = GetUIObject("Button_Chinese") as IXUIButton;
			if (m_Button_Chinese == null)
			   {
				UnityEngine.Debug.Log("Button_Chinese is null!");
				this.m_Button_Chinese = WidgetFactory.CreateWidget<IXUIButton>();
				}
			// Each label is found by a path through its own button, so the label must stay a
			// direct child of that button in the layout or this lookup falls back.
			this.m_Label_Chinese = GetUIObject("Button_Chinese/Label_Chinese") as IXUILabel;
			if (m_Label_Chinese == null)
			   {
				UnityEngine.Debug.Log("Button_Chinese/Label_Chinese is null!");
				this.m_Label_Chinese = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Button_English = GetUIObject("Button_English") as IXUIButton;
			if (m_Button_English == null)
			   {
				UnityEngine.Debug.Log("Button_English is null!");
				this.m_Button_English = WidgetFactory.CreateWidget<IXUIButton>();
				}
			this.m_Label_English = GetUIObject("Button_English/Label_English") as IXUILabel;
			if (m_Label_English == null)
			   {
				UnityEngine.Debug.Log("Button_English/Label_English is null!");
				this.m_Label_English = WidgetFactory.CreateWidget<IXUILabel>();
				}
		}
	}
}
