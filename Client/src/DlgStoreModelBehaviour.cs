/*
 * Init binds eleven widgets of the store model dialog, all under "Anchor_Center". They are quit,
 * model, arrow and return buttons, labels for the model button, the name and the tips, and sprites
 * for the background, an icon and an equipped mark. Each GetUIObject result goes through an 'as'
 * cast. A null, whether the node is missing or of another type, is logged with its path and
 * replaced by a WidgetFactory widget. Several field names differ from their node names, so match
 * fields to nodes by the path string, not by field name.
 */
using UnityEngine;
using UILib.Export;
using Client.UI.UICommon;


public class DlgStoreModelBehaviour : Client.UI.UICommon.DlgBehaviourBase
{

    public override void Init()
    {
             // The quit button is the first lookup, made right after base.Init.
             base.Init();
             m_Button_Quit = GetUIObject("Anchor_Center/Button_Quit") as IXUIButton;
             if (m_Button_Quit == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Center/Button_Quit is null!");
                  m_Button_Quit = UILib.Export.WidgetFactory.CreateWidget<IXUIButton>(); 
             }
             m_Button_Model = GetUIObject("Anchor_Center/Button_Model") as IXUIButton;
             if (m_Button_Model == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Center/Button_Model is null!");
                  m_Button_Model = UILib.Export.WidgetFactory.CreateWidget<IXUIButton>(); 
             }
             m_Label_ModelBtn = GetUIObject("Anchor_Center/Label_ModelBtn") as IXUILabel;
             if (m_Label_ModelBtn == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Center/Label_ModelBtn is null!");
                  m_Label_ModelBtn = UILib.Export.WidgetFactory.CreateWidget<IXUILabel>(); 
             }
             // The field and node names differ here: m_Sprite_btnbg is bound to the node
             // "BackGround".
             m_Sprite_btnbg = GetUIObject("Anchor_Center/BackGround") as IXUISprite;
             if (m_Sprite_btnbg == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Center/BackGround is null!");
                  m_Sprite_btnbg = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
             // The left and right arrow buttons are sibling lookups with the same prefix and the
             // same button type.
             m_Button_ArrowLeft = GetUIObject("Anchor_Center/Button_ArrowLeft") as IXUIButton;
             if (m_Button_ArrowLeft == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Center/Button_ArrowLeft is null!");
                  m_Button_ArrowLeft = UILib.Export.WidgetFactory.CreateWidget<IXUIButton>(); 
             }
             m_Button_ArrowRight = GetUIObject("Anchor_Center/Button_ArrowRight") as IXUIButton;
             if (m_Button_ArrowRight == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Center/Button_ArrowRight is null!");
                  m_Button_ArrowRight = UILib.Export.WidgetFactory.CreateWidget<IXUIButton>(); 
             }
             // m_Sprite_Icon is bound to "Sprite_Gold", a child of Button_Model, so it is the
             // sprite nested inside the model button and not a direct child of Anchor_Center.
             m_Sprite_Icon = GetUIObject("Anchor_Center/Button_Model/Sprite_Gold") as IXUISprite;
             if (m_Sprite_Icon == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Center/Button_Model/Sprite_Gold is null!");
                  m_Sprite_Icon = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
             // m_Label_Name reads the node "NameLabel", whose name does not follow the Label_
             // prefix used by the other paths in this method.
             m_Label_Name = GetUIObject("Anchor_Center/NameLabel") as IXUILabel;
             if (m_Label_Name == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Center/NameLabel is null!");
                  m_Label_Name = UILib.Export.WidgetFactory.CreateWidget<IXUILabel>(); 
             }
             // Label_Tips and Button_Return both sit under the "Tips" node inside Anchor_Center.
             m_Label_Tips = GetUIObject("Anchor_Center/Tips/Label_Tips") as IXUILabel;
             if (m_Label_Tips == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Center/Tips/Label_Tips is null!");
                  m_Label_Tips = UILib.Export.WidgetFactory.CreateWidget<IXUILabel>(); 
             }
             m_Button_Return = GetUIObject("Anchor_Center/Tips/Button_Return") as IXUIButton;
             if (m_Button_Return == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Center/Tips/Button_Return is null!");
                  m_Button_Return = UILib.Export.WidgetFactory.CreateWidget<IXUIButton>(); 
             }
             // Sprite_Equiped is looked up last, by the name as spelled in the path.
             m_Sprite_Equiped = GetUIObject("Anchor_Center/Sprite_Equiped") as IXUISprite;
             if (m_Sprite_Equiped == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Center/Sprite_Equiped is null!");
                  m_Sprite_Equiped = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
    }
	/// <summary>
	/// Public fields, null until Init; Init assigns all eleven, so code that reads them before Init
	/// sees null.
	/// </summary>
	public IXUIButton m_Button_Quit = null;
	public IXUIButton m_Button_Model = null;
	public IXUILabel m_Label_ModelBtn = null;
	public IXUISprite m_Sprite_btnbg = null;
	public IXUIButton m_Button_ArrowLeft = null;
	public IXUIButton m_Button_ArrowRight = null;
	public IXUISprite m_Sprite_Icon = null;
	public IXUILabel m_Label_Name = null;
	public IXUILabel m_Label_Tips = null;
	public IXUIButton m_Button_Return = null;
	public IXUISprite m_Sprite_Equiped = null;
}
