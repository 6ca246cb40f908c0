/*
 * Binds the splash dialog's one text label from the root path Label_textCN, logging a miss and
 * falling back to a WidgetFactory label.
 */
using Client.UI.UICommon;
using UnityEngine;
using UILib.Export;                 // 用于 WidgetFactory

public class DlgSplashBehaviour : DlgBehaviourBase
{
	public override void Init()
	{
		base.Init();
        m_Label_textCN = GetUIObject("Label_textCN") as IXUILabel;
        if (null == m_Label_textCN)
        {
            Debug.Log("Label_textCN is null!");
            m_Label_textCN = WidgetFactory.CreateWidget<IXUILabel>();			
        }
	}
	public IXUILabel m_Label_textCN = null;
}
