/*
 * Binds the replay-recording handle. Init fetches the handler button under Anchor_TopLeft and the
 * record and stop sprites nested inside it. It logs any path that does not resolve to the expected
 * type and substitutes a WidgetFactory widget for it.
 */
using Client.UI.UICommon;
using UnityEngine;
using UILib.Export;                 // 用于 WidgetFactory

public class DlgReplayKitBehaviour : DlgBehaviourBase
{
	public override void Init()
	{
		base.Init();
        m_Button_Handler = GetUIObject("Anchor_TopLeft/Button_Handler") as IXUIButton;
        if (null == m_Button_Handler)
        {
            Debug.Log("Anchor_TopLeft/Button_Handler is null!");
            m_Button_Handler = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        // Both sprites are children of the handler button, so their paths extend the button's path
        // and change with it.
        m_Sprite_Record = GetUIObject("Anchor_TopLeft/Button_Handler/Sprite_Record") as IXUISprite;
        if (null == m_Sprite_Record)
        {
            Debug.Log("Anchor_TopLeft/Button_Handler/Sprite_Record is null!");
            m_Sprite_Record = WidgetFactory.CreateWidget<IXUISprite>();			
        }
        m_Sprite_Stop = GetUIObject("Anchor_TopLeft/Button_Handler/Sprite_Stop") as IXUISprite;
        if (null == m_Sprite_Stop)
        {
            Debug.Log("Anchor_TopLeft/Button_Handler/Sprite_Stop is null!");
            m_Sprite_Stop = WidgetFactory.CreateWidget<IXUISprite>();			
        }
	}
	public IXUIButton m_Button_Handler = null;
	public IXUISprite m_Sprite_Record = null;
	public IXUISprite m_Sprite_Stop = null;
}
