/*
 * Binds the quit dialog's widgets. After the base initialization, Init looks up the yes and no
 * buttons, their labels and a tip label by path under Anchor_Center, and stores each in a public
 * field. Any failed lookup is logged and replaced with a WidgetFactory widget, so each field is
 * assigned even when the layout lacks that object.
 */
using Client.UI.UICommon;
using UnityEngine;
using UILib.Export;                 // 用于 WidgetFactory

public class DlgQuitBehaviour : DlgBehaviourBase
{
	public override void Init()
	{
		base.Init();
        // The as cast yields null both when nothing is found at the path and when the object there
        // is not a button, and both cases take the fallback below.
        m_Button_Yes = GetUIObject("Anchor_Center/Button_Yes") as IXUIButton;
        if (null == m_Button_Yes)
        {
            Debug.Log("Anchor_Center/Button_Yes is null!");
            m_Button_Yes = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        m_Label_Yes = GetUIObject("Anchor_Center/Button_Yes/Label_Yes") as IXUILabel;
        if (null == m_Label_Yes)
        {
            Debug.Log("Anchor_Center/Button_Yes/Label_Yes is null!");
            m_Label_Yes = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        m_Button_No = GetUIObject("Anchor_Center/Button_No") as IXUIButton;
        if (null == m_Button_No)
        {
            Debug.Log("Anchor_Center/Button_No is null!");
            m_Button_No = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        m_Label_No = GetUIObject("Anchor_Center/Button_No/Label_No") as IXUILabel;
        if (null == m_Label_No)
        {
            Debug.Log("Anchor_Center/Button_No/Label_No is null!");
            m_Label_No = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        m_Label_QuitTip = GetUIObject("Anchor_Center/Label_QuitTip") as IXUILabel;
        if (null == m_Label_QuitTip)
        {
            Debug.Log("Anchor_Center/Label_QuitTip is null!");
            m_Label_QuitTip = WidgetFactory.CreateWidget<IXUILabel>();			
        }
	}
	public IXUIButton m_Button_Yes = null;
	public IXUILabel m_Label_Yes = null;
	public IXUIButton m_Button_No = null;
	public IXUILabel m_Label_No = null;
	public IXUILabel m_Label_QuitTip = null;
}
