/*
 * Init looks up the sign dialog's crown and skiller sprites by name. A miss is logged and a
 * WidgetFactory sprite is substituted.
 */
using UnityEngine;
using UILib.Export;
using Client.UI.UICommon;


public class DlgSignBehaviour : Client.UI.UICommon.DlgBehaviourBase
{

    public override void Init()
    {
             base.Init();
             m_Sprite_Crown = GetUIObject("Sprite_Crown") as IXUISprite;
             if (m_Sprite_Crown == null) 
             { 
                  UnityEngine.Debug.Log("Sprite_Crown is null!");
                  m_Sprite_Crown = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
             m_Sprite_Skiller = GetUIObject("Sprite_Skiller") as IXUISprite;
             if (m_Sprite_Skiller == null) 
             { 
                  UnityEngine.Debug.Log("Sprite_Skiller is null!");
                  m_Sprite_Skiller = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
    }
	/// <summary>
	/// Both fields are null until Init runs.
	/// </summary>
	public IXUISprite m_Sprite_Crown = null;
	public IXUISprite m_Sprite_Skiller = null;
}
