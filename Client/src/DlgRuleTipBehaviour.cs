/*
 * Init binds seven widgets of the rule-tip dialog, all under "Anchor_Left/Anchor_Offset". Three
 * sprites sit inside RoundCenter, and one more sprite and three labels sit directly under
 * Anchor_Offset. Each GetUIObject result is cast with 'as', and a null is logged with its path and
 * replaced by a WidgetFactory widget, so no field keeps the null from a failed lookup. The lookups
 * do not depend on one another; their order only sets the order of log lines when several are
 * missing.
 */
using UnityEngine;
using UILib.Export;
using Client.UI.UICommon;


public class DlgRuleTipBehaviour : Client.UI.UICommon.DlgBehaviourBase
{

    public override void Init()
    {
             // base.Init is called before the first lookup, which keeps the base class setup ahead
             // of GetUIObject.
             base.Init();
             // The palm, rock and shear sprites share the ".../RoundCenter/" prefix and differ
             // only in the last segment.
             m_Sprite_palm = GetUIObject("Anchor_Left/Anchor_Offset/RoundCenter/Sprite_palm") as IXUISprite;
             if (m_Sprite_palm == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Left/Anchor_Offset/RoundCenter/Sprite_palm is null!");
                  m_Sprite_palm = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
             m_Sprite_rock = GetUIObject("Anchor_Left/Anchor_Offset/RoundCenter/Sprite_rock") as IXUISprite;
             if (m_Sprite_rock == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Left/Anchor_Offset/RoundCenter/Sprite_rock is null!");
                  m_Sprite_rock = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
             m_Sprite_shear = GetUIObject("Anchor_Left/Anchor_Offset/RoundCenter/Sprite_shear") as IXUISprite;
             if (m_Sprite_shear == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Left/Anchor_Offset/RoundCenter/Sprite_shear is null!");
                  m_Sprite_shear = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
             // Sprite_Round sits one level higher than the three sprites above, directly under
             // Anchor_Offset rather than inside RoundCenter.
             m_Sprite_Round = GetUIObject("Anchor_Left/Anchor_Offset/Sprite_Round") as IXUISprite;
             if (m_Sprite_Round == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Left/Anchor_Offset/Sprite_Round is null!");
                  m_Sprite_Round = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
             // The three labels that follow are siblings of Sprite_Round under Anchor_Offset.
             m_Label_Enemy = GetUIObject("Anchor_Left/Anchor_Offset/Label_Enemy") as IXUILabel;
             if (m_Label_Enemy == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Left/Anchor_Offset/Label_Enemy is null!");
                  m_Label_Enemy = UILib.Export.WidgetFactory.CreateWidget<IXUILabel>(); 
             }
             m_Label_Now = GetUIObject("Anchor_Left/Anchor_Offset/Label_Now") as IXUILabel;
             if (m_Label_Now == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Left/Anchor_Offset/Label_Now is null!");
                  m_Label_Now = UILib.Export.WidgetFactory.CreateWidget<IXUILabel>(); 
             }
             m_Label_Free = GetUIObject("Anchor_Left/Anchor_Offset/Label_Free") as IXUILabel;
             if (m_Label_Free == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Left/Anchor_Offset/Label_Free is null!");
                  m_Label_Free = UILib.Export.WidgetFactory.CreateWidget<IXUILabel>(); 
             }
    }


	/// <summary>
	/// Public fields, null before Init; Init assigns all seven.
	/// </summary>
	public IXUISprite m_Sprite_palm = null;
	public IXUISprite m_Sprite_rock = null;
	public IXUISprite m_Sprite_shear = null;
	public IXUISprite m_Sprite_Round = null;
	public IXUILabel m_Label_Enemy = null;
	public IXUILabel m_Label_Now = null;
	public IXUILabel m_Label_Free = null;
}
