/*
 * Init looks up every store widget by its scene path and casts it to the expected UI interface. If
 * a lookup yields nothing, or an object of another type, it logs the path and assigns a fresh
 * widget from WidgetFactory instead, so no field stays null once Init has run. The lookups are
 * independent of each other, so they can run in any order. Until Init runs, every public field is
 * null.
 */
using Client.UI.UICommon;
using UnityEngine;
using UILib.Export;                 // 用于 WidgetFactory

/// <summary>
/// Binds the store widgets: the skin list, four category tab buttons with their background sprites
/// and icons, the quit and free coin buttons, and the scroll bar.
/// </summary>
public class DlgStoreBehaviour : DlgBehaviourBase
{
	/// <summary>
	/// Calls base.Init before any GetUIObject lookup, then fills the nineteen fields one at a time.
	/// Each step follows the same pattern: look up, cast with as, and on null log and create a
	/// widget.
	/// </summary>
	public override void Init()
	{
		base.Init();
        // The as cast gives null both when GetUIObject returns nothing and when the object found
        // is not an IXUIList, so both cases take the fallback branch below.
        m_List_Info = GetUIObject("Anchor_Center/Root/List_Info") as IXUIList;
        if (null == m_List_Info)
        {
            Debug.Log("Anchor_Center/Root/List_Info is null!");
            // The factory widget is created by type alone and gets no path. Because the log call
            // is only Debug.Log, a missing widget shows up in the log but does not stop Init.
            m_List_Info = WidgetFactory.CreateWidget<IXUIList>();			
        }
        m_Button_AllSkin = GetUIObject("Anchor_TopLeft/Button_AllSkin") as IXUIButton;
        if (null == m_Button_AllSkin)
        {
            Debug.Log("Anchor_TopLeft/Button_AllSkin is null!");
            m_Button_AllSkin = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        // This label's path extends the button's path. If Button_AllSkin is renamed or moved, both
        // lookups have to change together.
        m_Label_AllSkin = GetUIObject("Anchor_TopLeft/Button_AllSkin/Label_AllSkin") as IXUILabel;
        if (null == m_Label_AllSkin)
        {
            Debug.Log("Anchor_TopLeft/Button_AllSkin/Label_AllSkin is null!");
            m_Label_AllSkin = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        m_Button_StoneSkin = GetUIObject("Anchor_TopLeft/Button_StoneSkin") as IXUIButton;
        if (null == m_Button_StoneSkin)
        {
            Debug.Log("Anchor_TopLeft/Button_StoneSkin is null!");
            m_Button_StoneSkin = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        m_Button_ClipperSkin = GetUIObject("Anchor_TopLeft/Button_ClipperSkin") as IXUIButton;
        if (null == m_Button_ClipperSkin)
        {
            Debug.Log("Anchor_TopLeft/Button_ClipperSkin is null!");
            m_Button_ClipperSkin = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        m_Button_ClothSkin = GetUIObject("Anchor_TopLeft/Button_ClothSkin") as IXUIButton;
        if (null == m_Button_ClothSkin)
        {
            Debug.Log("Anchor_TopLeft/Button_ClothSkin is null!");
            m_Button_ClothSkin = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        m_Button_Quit = GetUIObject("Anchor_TopRight/Button_Quit") as IXUIButton;
        if (null == m_Button_Quit)
        {
            Debug.Log("Anchor_TopRight/Button_Quit is null!");
            m_Button_Quit = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        // The tickets label sits under an intermediate node named gold, which has no field of its
        // own in this class.
        m_Label_TicketsCount = GetUIObject("Anchor_TopRight/gold/Label_TicketsCount") as IXUILabel;
        if (null == m_Label_TicketsCount)
        {
            Debug.Log("Anchor_TopRight/gold/Label_TicketsCount is null!");
            m_Label_TicketsCount = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        // The background sprites carry numeric suffixes 1 to 4 in the same order as the tab
        // fields: All, Stone, Clipper, Cloth. Lookups use the path, not the text of the log
        // message.
        m_Sprite_AllSkin = GetUIObject("Anchor_TopLeft/Button_AllSkin/Background1") as IXUISprite;
        if (null == m_Sprite_AllSkin)
        {
            Debug.Log("Anchor_TopLeft/Button_AllSkin/Background is null!");
            m_Sprite_AllSkin = WidgetFactory.CreateWidget<IXUISprite>();			
        }
        m_Sprite_StoneSkin = GetUIObject("Anchor_TopLeft/Button_StoneSkin/Background2") as IXUISprite;
        if (null == m_Sprite_StoneSkin)
        {
            Debug.Log("Anchor_TopLeft/Button_StoneSkin/Background is null!");
            m_Sprite_StoneSkin = WidgetFactory.CreateWidget<IXUISprite>();			
        }
        m_Sprite_ClipperSkin = GetUIObject("Anchor_TopLeft/Button_ClipperSkin/Background3") as IXUISprite;
        if (null == m_Sprite_ClipperSkin)
        {
            Debug.Log("Anchor_TopLeft/Button_ClipperSkin/Background is null!");
            m_Sprite_ClipperSkin = WidgetFactory.CreateWidget<IXUISprite>();			
        }
        m_Sprite_ClothSkin = GetUIObject("Anchor_TopLeft/Button_ClothSkin/Background4") as IXUISprite;
        if (null == m_Sprite_ClothSkin)
        {
            Debug.Log("Anchor_TopLeft/Button_ClothSkin/Background is null!");
            m_Sprite_ClothSkin = WidgetFactory.CreateWidget<IXUISprite>();			
        }
        // Only three tab icons are looked up, for Stone, Clipper and Cloth. Their Sprite suffixes
        // 2 to 4 match the Background numbering, and the All tab has no icon field.
        m_Sprite_StoneIcon = GetUIObject("Anchor_TopLeft/Button_StoneSkin/Sprite2") as IXUISprite;
        if (null == m_Sprite_StoneIcon)
        {
            Debug.Log("Anchor_TopLeft/Button_StoneSkin/Sprite2 is null!");
            m_Sprite_StoneIcon = WidgetFactory.CreateWidget<IXUISprite>();			
        }
        m_Sprite_ClipperIcon = GetUIObject("Anchor_TopLeft/Button_ClipperSkin/Sprite3") as IXUISprite;
        if (null == m_Sprite_ClipperIcon)
        {
            Debug.Log("Anchor_TopLeft/Button_ClipperSkin/Sprite3 is null!");
            m_Sprite_ClipperIcon = WidgetFactory.CreateWidget<IXUISprite>();			
        }
        m_Sprite_ClothIcon = GetUIObject("Anchor_TopLeft/Button_ClothSkin/Sprite4") as IXUISprite;
        if (null == m_Sprite_ClothIcon)
        {
            Debug.Log("Anchor_TopLeft/Button_ClothSkin/Sprite4 is null!");
            m_Sprite_ClothIcon = WidgetFactory.CreateWidget<IXUISprite>();			
        }
        // This m_Button_Gain belongs to the store. It is separate from the fields of the same name
        // in the results and tips dialogs.
        m_Button_Gain = GetUIObject("Anchor_TopRight/Button_Gain") as IXUIButton;
        if (null == m_Button_Gain)
        {
            Debug.Log("Anchor_TopRight/Button_Gain is null!");
            m_Button_Gain = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        // The segment "Scroll Bar" contains a space and must match the object name exactly.
        m_ScrollBar = GetUIObject("Anchor_TopRight/Root/Scroll Bar") as IXUIScrollBar;
        if (null == m_ScrollBar)
        {
            Debug.Log("Anchor_TopRight/Root/Scroll Bar is null!");
            m_ScrollBar = WidgetFactory.CreateWidget<IXUIScrollBar>();			
        }
        // The two free coin labels both sit under Button_Gain and differ only by the En and Cn
        // suffix.
        m_Label_FreeCoinEn = GetUIObject("Anchor_TopRight/Button_Gain/Label_FreeCoinEn") as IXUILabel;
        if (null == m_Label_FreeCoinEn)
        {
            Debug.Log("Anchor_TopRight/Button_Gain/Label_FreeCoinEn is null!");
            m_Label_FreeCoinEn = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        m_Label_FreeCoinCn = GetUIObject("Anchor_TopRight/Button_Gain/Label_FreeCoinCn") as IXUILabel;
        if (null == m_Label_FreeCoinCn)
        {
            Debug.Log("Anchor_TopRight/Button_Gain/Label_FreeCoinCn is null!");
            m_Label_FreeCoinCn = WidgetFactory.CreateWidget<IXUILabel>();			
        }
	}
	/// <summary>
	/// Every field starts as null and is written only by Init. Reading a field before Init runs
	/// gives null, not a widget.
	/// </summary>
	public IXUIList m_List_Info = null;
	public IXUIButton m_Button_AllSkin = null;
	public IXUILabel m_Label_AllSkin = null;
	public IXUIButton m_Button_StoneSkin = null;
	public IXUIButton m_Button_ClipperSkin = null;
	public IXUIButton m_Button_ClothSkin = null;
	/// <summary>
	/// These four fields hold the tab background sprites, one per tab button, in the same All,
	/// Stone, Clipper, Cloth order as the button fields above.
	/// </summary>
	public IXUISprite m_Sprite_AllSkin = null;
	public IXUISprite m_Sprite_StoneSkin = null;
	public IXUISprite m_Sprite_ClipperSkin = null;
	public IXUISprite m_Sprite_ClothSkin = null;
	public IXUIButton m_Button_Quit = null;
	public IXUILabel m_Label_TicketsCount = null;
	/// <summary>
	/// Init assigns both free coin labels in the same way. This class does not choose between them
	/// or change the visibility of either.
	/// </summary>
	public IXUILabel m_Label_FreeCoinEn = null;
	public IXUILabel m_Label_FreeCoinCn = null;
	public IXUISprite m_Sprite_StoneIcon = null;
	public IXUISprite m_Sprite_ClipperIcon = null;
	public IXUISprite m_Sprite_ClothIcon = null;
	/// <summary>
	/// After Init, this field holds either the button found at Anchor_TopRight/Button_Gain or a
	/// factory button. It is never null at that point.
	/// </summary>
	public IXUIButton m_Button_Gain = null;
	/// <summary>
	/// The scroll bar field is declared last, but Init assigns it before the two free coin labels.
	/// The declaration order here does not follow the lookup order.
	/// </summary>
	public IXUIScrollBar m_ScrollBar = null;
}
