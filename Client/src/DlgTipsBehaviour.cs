/*
 * Binds the tips dialog. Init looks up a tips label, a quit button, and OK and gain buttons that
 * each have a child label, all by paths relative to the dialog root with no anchor prefix. A
 * failed lookup is logged and replaced with a widget from WidgetFactory, so every field is
 * assigned after Init returns.
 */
using Client.UI.UICommon;
using UnityEngine;
using UILib.Export;                 // 用于 WidgetFactory

public class DlgTipsBehaviour : DlgBehaviourBase
{
	public override void Init()
	{
		base.Init();
        m_Label_Tips = GetUIObject("Label_Tips") as IXUILabel;
        if (null == m_Label_Tips)
        {
            Debug.Log("Label_Tips is null!");
            m_Label_Tips = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        m_Button_Quit = GetUIObject("Button_Quit") as IXUIButton;
        if (null == m_Button_Quit)
        {
            Debug.Log("Button_Quit is null!");
            m_Button_Quit = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        m_Button_OK = GetUIObject("Button_OK") as IXUIButton;
        if (null == m_Button_OK)
        {
            Debug.Log("Button_OK is null!");
            m_Button_OK = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        // Child labels are looked up by the parent button's path plus their own name, so each
        // depends on its button keeping that name in the layout.
        m_Label_OK = GetUIObject("Button_OK/Label_OK") as IXUILabel;
        if (null == m_Label_OK)
        {
            Debug.Log("Button_OK/Label_OK is null!");
            m_Label_OK = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        m_Button_Gain = GetUIObject("Button_Gain") as IXUIButton;
        if (null == m_Button_Gain)
        {
            Debug.Log("Button_Gain is null!");
            m_Button_Gain = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        m_Label_Gain = GetUIObject("Button_Gain/Label_Gain") as IXUILabel;
        if (null == m_Label_Gain)
        {
            Debug.Log("Button_Gain/Label_Gain is null!");
            m_Label_Gain = WidgetFactory.CreateWidget<IXUILabel>();			
        }
	}
	public IXUILabel m_Label_Tips = null;
	public IXUIButton m_Button_Quit = null;
	public IXUIButton m_Button_OK = null;
	public IXUILabel m_Label_OK = null;
	public IXUIButton m_Button_Gain = null;
	public IXUILabel m_Label_Gain = null;
}
