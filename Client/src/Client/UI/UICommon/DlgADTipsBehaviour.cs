/*
 * Binds the widgets of a tips dialog to typed fields during Init. Each field is looked up by name
 * with GetUIObject and cast with as, so a missing object or one of another widget type both give
 * null. On null, the name is logged and the field is filled with a new widget of the same
 * interface type from WidgetFactory.CreateWidget. base.Init runs before any lookup.
 */
using Client.UI.UICommon;
using UILib.Export;
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI.UICommon {
	public class DlgADTipsBehaviour : DlgBehaviourBase
	{
		/// <summary>
		/// All six fields start as null and are assigned only in Init, so reading them before Init
		/// runs gives null.
		/// </summary>
		public IXUIButton m_Button_Close = null;
		public IXUIButton m_Button_WatchAD = null;
		public IXUILabel m_Label_Des = null;
		public IXUILabel m_Label_Remain = null;
		public IXUILabel m_Label_GainValue = null;
		public IXUILabel m_Label_CoinGain = null;

		public override void Init()
		{
			base.Init();
			this.m_Button_Close = GetUIObject("Button_Close") as IXUIButton;
			if (m_Button_Close == null)
			   {
				UnityEngine.Debug.Log("Button_Close is null!");
				this.m_Button_Close = WidgetFactory.CreateWidget<IXUIButton>();
				}
			this.m_Button_WatchAD = GetUIObject("Button_WatchAD") as IXUIButton;
			if (m_Button_WatchAD == null)
			   {
				UnityEngine.Debug.Log("Button_WatchAD is null!");
				this.m_Button_WatchAD = WidgetFactory.CreateWidget<IXUIButton>();
				}
			this.m_Label_Des = GetUIObject("Label_Des") as IXUILabel;
			if (m_Label_Des == null)
			   {
				UnityEngine.Debug.Log("Label_Des is null!");
				this.m_Label_Des = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Label_Remain = GetUIObject("Label_Remain") as IXUILabel;
			if (m_Label_Remain == null)
			   {
				UnityEngine.Debug.Log("Label_Remain is null!");
				this.m_Label_Remain = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Label_GainValue = GetUIObject("Label_GainValue") as IXUILabel;
			if (m_Label_GainValue == null)
			   {
				UnityEngine.Debug.Log("Label_GainValue is null!");
				this.m_Label_GainValue = WidgetFactory.CreateWidget<IXUILabel>();
				}
			// This field is bound to the object named Label_AddGain, not Label_CoinGain. The
			// layout name, not the field name, is what must match.
			this.m_Label_CoinGain = GetUIObject("Label_AddGain") as IXUILabel;
			if (m_Label_CoinGain == null)
			   {
				UnityEngine.Debug.Log("Label_AddGain is null!");
				this.m_Label_CoinGain = WidgetFactory.CreateWidget<IXUILabel>();
				}
		}
	}
}
