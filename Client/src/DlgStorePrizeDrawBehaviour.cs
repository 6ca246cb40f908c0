/*
 * Init binds fifteen widgets of the store prize-draw dialog across seven anchors. They are two
 * model pictures, a quit button, a win-gift label, three buttons each with a child background
 * sprite, an attack button with its label, two top labels and a sprite under Anchor_Right. Each
 * GetUIObject result is cast with 'as'. When that gives null, the path is logged and a
 * WidgetFactory widget is assigned in its place. The fields are public and null before Init, so
 * Init must run before any use.
 */
using UnityEngine;
using UILib.Export;
using Client.UI.UICommon;


public class DlgStorePrizeDrawBehaviour : Client.UI.UICommon.DlgBehaviourBase
{

    public override void Init()
    {
             base.Init();
             // UserModelRender and AIModelRender are cast to IXUIPicture, not IXUISprite, so a
             // node of another widget type at either path fails the cast and falls through to the
             // fallback.
             m_UserModelRender = GetUIObject("Anchor_Left/UserModelRender") as IXUIPicture;
             if (m_UserModelRender == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Left/UserModelRender is null!");
                  m_UserModelRender = UILib.Export.WidgetFactory.CreateWidget<IXUIPicture>(); 
             }
             // This dialog's quit button sits under Anchor_TopRight. The store model dialog has a
             // field of the same name at "Anchor_Center/Button_Quit"; the two are separate lookups
             // in separate classes.
             m_Button_Quit = GetUIObject("Anchor_TopRight/Button_Quit") as IXUIButton;
             if (m_Button_Quit == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_TopRight/Button_Quit is null!");
                  m_Button_Quit = UILib.Export.WidgetFactory.CreateWidget<IXUIButton>(); 
             }
             m_Label_winGift = GetUIObject("Anchor_TopLeft/WinsGift/Label_winGift") as IXUILabel;
             if (m_Label_winGift == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_TopLeft/WinsGift/Label_winGift is null!");
                  m_Label_winGift = UILib.Export.WidgetFactory.CreateWidget<IXUILabel>(); 
             }
             // Cloth, Clipper and Stone follow one pattern. The button is looked up first, then
             // its background sprite by a path that adds one segment to the button's path, e.g.
             // "Anchor_BottomRight/Button_Cloth/Sprite_ClothBg".
             m_Button_Cloth = GetUIObject("Anchor_BottomRight/Button_Cloth") as IXUIButton;
             if (m_Button_Cloth == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_BottomRight/Button_Cloth is null!");
                  m_Button_Cloth = UILib.Export.WidgetFactory.CreateWidget<IXUIButton>(); 
             }
             // The child sprite is found by its own full path; nothing here reads m_Button_Cloth
             // to reach it.
             m_Sprite_ClothBg = GetUIObject("Anchor_BottomRight/Button_Cloth/Sprite_ClothBg") as IXUISprite;
             if (m_Sprite_ClothBg == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_BottomRight/Button_Cloth/Sprite_ClothBg is null!");
                  m_Sprite_ClothBg = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
             m_Button_Clipper = GetUIObject("Anchor_BottomRight/Button_Clipper") as IXUIButton;
             if (m_Button_Clipper == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_BottomRight/Button_Clipper is null!");
                  m_Button_Clipper = UILib.Export.WidgetFactory.CreateWidget<IXUIButton>(); 
             }
             m_Sprite_ClipperBg = GetUIObject("Anchor_BottomRight/Button_Clipper/Sprite_ClipperBg") as IXUISprite;
             if (m_Sprite_ClipperBg == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_BottomRight/Button_Clipper/Sprite_ClipperBg is null!");
                  m_Sprite_ClipperBg = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
             m_Button_Stone = GetUIObject("Anchor_BottomRight/Button_Stone") as IXUIButton;
             if (m_Button_Stone == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_BottomRight/Button_Stone is null!");
                  m_Button_Stone = UILib.Export.WidgetFactory.CreateWidget<IXUIButton>(); 
             }
             m_Sprite_StoneBg = GetUIObject("Anchor_BottomRight/Button_Stone/Sprite_StoneBg") as IXUISprite;
             if (m_Sprite_StoneBg == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_BottomRight/Button_Stone/Sprite_StoneBg is null!");
                  m_Sprite_StoneBg = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
             // The attack button is the single lookup under Anchor_Bottom; its label follows as a
             // child path.
             m_Button_attack = GetUIObject("Anchor_Bottom/Button_attack") as IXUIButton;
             if (m_Button_attack == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Bottom/Button_attack is null!");
                  m_Button_attack = UILib.Export.WidgetFactory.CreateWidget<IXUIButton>(); 
             }
             // Label_btnattack is the label inside Button_attack. It is separate from Label_attack
             // under Anchor_Top below.
             m_Label_btnattack = GetUIObject("Anchor_Bottom/Button_attack/Label_btnattack") as IXUILabel;
             if (m_Label_btnattack == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Bottom/Button_attack/Label_btnattack is null!");
                  m_Label_btnattack = UILib.Export.WidgetFactory.CreateWidget<IXUILabel>(); 
             }
             // Label_attack and Label_attackslogan share the Anchor_Top prefix and are bound to
             // separate label fields.
             m_Label_attack = GetUIObject("Anchor_Top/Label_attack") as IXUILabel;
             if (m_Label_attack == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Top/Label_attack is null!");
                  m_Label_attack = UILib.Export.WidgetFactory.CreateWidget<IXUILabel>(); 
             }
             m_Label_attackslogan = GetUIObject("Anchor_Top/Label_attackslogan") as IXUILabel;
             if (m_Label_attackslogan == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Top/Label_attackslogan is null!");
                  m_Label_attackslogan = UILib.Export.WidgetFactory.CreateWidget<IXUILabel>(); 
             }
             // Sprite_unknown and AIModelRender are the two lookups under Anchor_Right.
             m_Sprite_unknown = GetUIObject("Anchor_Right/Sprite_unknown") as IXUISprite;
             if (m_Sprite_unknown == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Right/Sprite_unknown is null!");
                  m_Sprite_unknown = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
             m_AIModelRender = GetUIObject("Anchor_Right/AIModelRender") as IXUIPicture;
             if (m_AIModelRender == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Right/AIModelRender is null!");
                  m_AIModelRender = UILib.Export.WidgetFactory.CreateWidget<IXUIPicture>(); 
             }
    }
	/// <summary>
	/// Fifteen public fields, null until Init assigns each of them.
	/// </summary>
	public IXUIPicture m_UserModelRender = null;
	public IXUIButton m_Button_Quit = null;
	public IXUILabel m_Label_winGift = null;
	public IXUIButton m_Button_Cloth = null;
	public IXUISprite m_Sprite_ClothBg = null;
	public IXUIButton m_Button_Clipper = null;
	public IXUISprite m_Sprite_ClipperBg = null;
	public IXUIButton m_Button_Stone = null;
	public IXUISprite m_Sprite_StoneBg = null;
	public IXUIButton m_Button_attack = null;
	public IXUILabel m_Label_btnattack = null;
	public IXUILabel m_Label_attack = null;
	public IXUILabel m_Label_attackslogan = null;
	public IXUISprite m_Sprite_unknown = null;
	public IXUIPicture m_AIModelRender = null;
}
