/*
 * Binds the game-end dialog's widgets. These are buttons along the bottom anchor and a close
 * button at the top left. Under Anchor_Center/Root there are a list, a scroll bar, MyInfo labels,
 * a group of medal sprites and the ListTitle labels. Init, the only method, calls the base Init
 * and then looks up each path with GetUIObject, casting it with as to the field's interface. A
 * null result, from a missing node or one of another widget type, is logged with its path and
 * replaced by a widget from WidgetFactory, and binding continues with the next field.
 */
using UnityEngine;
using Client;
using Client.UI.UICommon;
using System.Runtime.CompilerServices;
using UILib.Export;

/// <summary>
/// Every public field starts as null and is assigned in Init, the only method in this class that
/// writes to them.
/// </summary>
public class DlgGameEndBehaviour : DlgBehaviourBase
{
    /// <summary>
    /// The Quit, Play and Rate buttons sit under Anchor_Bottom, and Label_Home is a child of the
    /// Quit button node.
    /// </summary>
    public IXUIButton m_Button_Quit = null;

    public IXUILabel m_Label_Home = null;

    public IXUIButton m_Button_Play = null;

    public IXUIButton m_Button_Rate = null;

    /// <summary>
    /// Bound to the node named Button_Exit, not Button_Close, so searching the hierarchy for the
    /// field name will not find it.
    /// </summary>
    public IXUIButton m_Button_Close = null;

    public IXUILabel m_Label_GameOver = null;

    /// <summary>
    /// Despite its name, this field is typed and cast as IXUIScrollBar, so the node at
    /// Progress_Rank must carry a scroll bar or the fallback is used.
    /// </summary>
    public IXUIScrollBar m_Progress_Rank = null;

    /// <summary>
    /// The MyInfo labels bound further down are separate nodes under Root, not items of this list.
    /// </summary>
    public IXUIList m_List_Info = null;

    public IXUILabel m_Label_MyInfo = null;

    public IXUILabel m_Label_MyScore = null;

    public IXUILabel m_Label_MyRank = null;

    public IXUILabel m_Label_Mykill = null;

    public IXUILabel m_Label_MyHighScore = null;

    public IXUISprite m_Sprite_nation = null;

    /// <summary>
    /// Medal sprites live under MyInfo/medal_group, one child node per medal. The 3kill, 4kill and
    /// 5kill medals have only an _a sprite bound, while legendary, rich, killer and runer each have
    /// an _a and a _b sprite.
    /// </summary>
    public IXUISprite m_My3kill_a = null;

    public IXUISprite m_My4kill_a = null;

    public IXUISprite m_My5kill_a = null;

    public IXUISprite m_legendary_a = null;

    public IXUISprite m_legendary_b = null;

    /// <summary>
    /// Field names keep the node names exactly, so the My prefix appears on Myrich_a and Mykiller_a
    /// but not on rich_b or killer_b.
    /// </summary>
    public IXUISprite m_Myrich_a = null;

    public IXUISprite m_rich_b = null;

    public IXUISprite m_Mykiller_a = null;

    public IXUISprite m_killer_b = null;

    public IXUISprite m_runer_a = null;

    public IXUISprite m_runer_b = null;

    public IXUISprite m_Sprite_MyCrown = null;

    /// <summary>
    /// Title labels, all under Anchor_Center/Root/ListTitle.
    /// </summary>
    public IXUILabel m_Label_TitleScore = null;

    public IXUILabel m_Label_TitleRank = null;

    public IXUILabel m_Label_TitleName = null;

    public IXUILabel m_Label_TitleHighScore = null;

    public IXUILabel m_Label_TitleKill = null;


    /// <summary>
    /// Bindings run in field declaration order, but no lookup reads a field set earlier. Reordering
    /// them changes the order of any log messages but not the input of any lookup.
    /// </summary>
    public override void Init()
    {
        // The base Init runs first, so whatever the base class prepares is in place before the
        // first GetUIObject call.
        base.Init();
        this.m_Button_Quit = GetUIObject("Anchor_Bottom/Button_Quit") as IXUIButton;
        if (this.m_Button_Quit == null)
        {
            // Debug.Log does not throw, so one missing node does not stop the bindings after it.
            Debug.Log("Anchor_Bottom/Button_Quit is null!");
            // The fallback is created with the field's own interface type, matching what the as
            // cast expected.
            this.m_Button_Quit = WidgetFactory.CreateWidget<IXUIButton>();
        }
        // The full path is passed, not a path relative to m_Button_Quit, so this lookup does not
        // use the button field at all.
        this.m_Label_Home = GetUIObject("Anchor_Bottom/Button_Quit/Label_Home") as IXUILabel;
        if (this.m_Label_Home == null)
        {
            Debug.Log("Anchor_Bottom/Button_Quit/Label_Home is null!");
            this.m_Label_Home = WidgetFactory.CreateWidget<IXUILabel>();
        }
        this.m_Button_Play = GetUIObject("Anchor_Bottom/Button_Play") as IXUIButton;
        if (this.m_Button_Play == null)
        {
            Debug.Log("Anchor_Bottom/Button_Play is null!");
            this.m_Button_Play = WidgetFactory.CreateWidget<IXUIButton>();
        }
        this.m_Button_Rate = GetUIObject("Anchor_Bottom/Button_Rate") as IXUIButton;
        if (this.m_Button_Rate == null)
        {
            Debug.Log("Anchor_Bottom/Button_Rate is null!");
            this.m_Button_Rate = WidgetFactory.CreateWidget<IXUIButton>();
        }
        this.m_Button_Close = GetUIObject("Anchor_TopLeft/Button_Exit") as IXUIButton;
        if (this.m_Button_Close == null)
        {
            // The log message names Button_Exit, matching the path rather than the field name.
            Debug.Log("Anchor_TopLeft/Button_Exit is null!");
            this.m_Button_Close = WidgetFactory.CreateWidget<IXUIButton>();
        }
        this.m_Label_GameOver = GetUIObject("Anchor_Center/Label_GameOver") as IXUILabel;
        if (this.m_Label_GameOver == null)
        {
            Debug.Log("Anchor_Center/Label_GameOver is null!");
            this.m_Label_GameOver = WidgetFactory.CreateWidget<IXUILabel>();
        }
        // If the node exists but carries another widget type, as returns null here. A fallback
        // scroll bar is then created, with the same log message as for a missing node.
        this.m_Progress_Rank = GetUIObject("Anchor_Center/Root/Progress_Rank") as IXUIScrollBar;
        if (this.m_Progress_Rank == null)
        {
            Debug.Log("Anchor_Center/Root/Progress_Rank is null!");
            this.m_Progress_Rank = WidgetFactory.CreateWidget<IXUIScrollBar>();
        }
        this.m_List_Info = GetUIObject("Anchor_Center/Root/List_Info") as IXUIList;
        if (this.m_List_Info == null)
        {
            Debug.Log("Anchor_Center/Root/List_Info is null!");
            this.m_List_Info = WidgetFactory.CreateWidget<IXUIList>();
        }
        // The MyInfo labels and the nation sprite are all read from Anchor_Center/Root/MyInfo.
        this.m_Label_MyInfo = GetUIObject("Anchor_Center/Root/MyInfo/Label_MyInfo") as IXUILabel;
        if (this.m_Label_MyInfo == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/Label_MyInfo is null!");
            this.m_Label_MyInfo = WidgetFactory.CreateWidget<IXUILabel>();
        }
        this.m_Label_MyScore = GetUIObject("Anchor_Center/Root/MyInfo/Label_MyScore") as IXUILabel;
        if (this.m_Label_MyScore == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/Label_MyScore is null!");
            this.m_Label_MyScore = WidgetFactory.CreateWidget<IXUILabel>();
        }
        this.m_Label_MyRank = GetUIObject("Anchor_Center/Root/MyInfo/Label_MyRank") as IXUILabel;
        if (this.m_Label_MyRank == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/Label_MyRank is null!");
            this.m_Label_MyRank = WidgetFactory.CreateWidget<IXUILabel>();
        }
        this.m_Label_Mykill = GetUIObject("Anchor_Center/Root/MyInfo/Label_Mykill") as IXUILabel;
        if (this.m_Label_Mykill == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/Label_Mykill is null!");
            this.m_Label_Mykill = WidgetFactory.CreateWidget<IXUILabel>();
        }
        this.m_Label_MyHighScore = GetUIObject("Anchor_Center/Root/MyInfo/Label_MyHighScore") as IXUILabel;
        if (this.m_Label_MyHighScore == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/Label_MyHighScore is null!");
            this.m_Label_MyHighScore = WidgetFactory.CreateWidget<IXUILabel>();
        }
        this.m_Sprite_nation = GetUIObject("Anchor_Center/Root/MyInfo/Sprite_nation") as IXUISprite;
        if (this.m_Sprite_nation == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/Sprite_nation is null!");
            this.m_Sprite_nation = WidgetFactory.CreateWidget<IXUISprite>();
        }
        // Each medal path has four levels under Root: MyInfo, medal_group, the medal node, then
        // the sprite.
        this.m_My3kill_a = GetUIObject("Anchor_Center/Root/MyInfo/medal_group/medal_3kill/My3kill_a") as IXUISprite;
        if (this.m_My3kill_a == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/medal_group/medal_3kill/My3kill_a is null!");
            this.m_My3kill_a = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_My4kill_a = GetUIObject("Anchor_Center/Root/MyInfo/medal_group/medal_4kill/My4kill_a") as IXUISprite;
        if (this.m_My4kill_a == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/medal_group/medal_4kill/My4kill_a is null!");
            this.m_My4kill_a = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_My5kill_a = GetUIObject("Anchor_Center/Root/MyInfo/medal_group/medal_5kill/My5kill_a") as IXUISprite;
        if (this.m_My5kill_a == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/medal_group/medal_5kill/My5kill_a is null!");
            this.m_My5kill_a = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_legendary_a = GetUIObject("Anchor_Center/Root/MyInfo/medal_group/medal_legendary/legendary_a") as IXUISprite;
        if (this.m_legendary_a == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/medal_group/medal_legendary/legendary_a is null!");
            this.m_legendary_a = WidgetFactory.CreateWidget<IXUISprite>();
        }
        // legendary_b shares its parent medal_legendary with legendary_a. The two are bound
        // separately, and either one can fall back alone.
        this.m_legendary_b = GetUIObject("Anchor_Center/Root/MyInfo/medal_group/medal_legendary/legendary_b") as IXUISprite;
        if (this.m_legendary_b == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/medal_group/medal_legendary/legendary_b is null!");
            this.m_legendary_b = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_Myrich_a = GetUIObject("Anchor_Center/Root/MyInfo/medal_group/medal_rich/Myrich_a") as IXUISprite;
        if (this.m_Myrich_a == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/medal_group/medal_rich/Myrich_a is null!");
            this.m_Myrich_a = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_rich_b = GetUIObject("Anchor_Center/Root/MyInfo/medal_group/medal_rich/rich_b") as IXUISprite;
        if (this.m_rich_b == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/medal_group/medal_rich/rich_b is null!");
            this.m_rich_b = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_Mykiller_a = GetUIObject("Anchor_Center/Root/MyInfo/medal_group/medal_killer/Mykiller_a") as IXUISprite;
        if (this.m_Mykiller_a == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/medal_group/medal_killer/Mykiller_a is null!");
            this.m_Mykiller_a = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_killer_b = GetUIObject("Anchor_Center/Root/MyInfo/medal_group/medal_killer/killer_b") as IXUISprite;
        if (this.m_killer_b == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/medal_group/medal_killer/killer_b is null!");
            this.m_killer_b = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_runer_a = GetUIObject("Anchor_Center/Root/MyInfo/medal_group/medal_runer/runer_a") as IXUISprite;
        if (this.m_runer_a == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/medal_group/medal_runer/runer_a is null!");
            this.m_runer_a = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_runer_b = GetUIObject("Anchor_Center/Root/MyInfo/medal_group/medal_runer/runer_b") as IXUISprite;
        if (this.m_runer_b == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/medal_group/medal_runer/runer_b is null!");
            this.m_runer_b = WidgetFactory.CreateWidget<IXUISprite>();
        }
        // Sprite_MyCrown sits directly under MyInfo, outside medal_group.
        this.m_Sprite_MyCrown = GetUIObject("Anchor_Center/Root/MyInfo/Sprite_MyCrown") as IXUISprite;
        if (this.m_Sprite_MyCrown == null)
        {
            Debug.Log("Anchor_Center/Root/MyInfo/Sprite_MyCrown is null!");
            this.m_Sprite_MyCrown = WidgetFactory.CreateWidget<IXUISprite>();
        }
        // The title labels share the ListTitle parent, but each lookup passes its full path, so
        // none of them depends on another being found.
        this.m_Label_TitleScore = GetUIObject("Anchor_Center/Root/ListTitle/Label_TitleScore") as IXUILabel;
        if (this.m_Label_TitleScore == null)
        {
            Debug.Log("Anchor_Center/Root/ListTitle/Label_TitleScore is null!");
            this.m_Label_TitleScore = WidgetFactory.CreateWidget<IXUILabel>();
        }
        this.m_Label_TitleRank = GetUIObject("Anchor_Center/Root/ListTitle/Label_TitleRank") as IXUILabel;
        if (this.m_Label_TitleRank == null)
        {
            Debug.Log("Anchor_Center/Root/ListTitle/Label_TitleRank is null!");
            this.m_Label_TitleRank = WidgetFactory.CreateWidget<IXUILabel>();
        }
        this.m_Label_TitleName = GetUIObject("Anchor_Center/Root/ListTitle/Label_TitleName") as IXUILabel;
        if (this.m_Label_TitleName == null)
        {
            Debug.Log("Anchor_Center/Root/ListTitle/Label_TitleName is null!");
            this.m_Label_TitleName = WidgetFactory.CreateWidget<IXUILabel>();
        }
        this.m_Label_TitleHighScore = GetUIObject("Anchor_Center/Root/ListTitle/Label_TitleHighScore") as IXUILabel;
        if (this.m_Label_TitleHighScore == null)
        {
            Debug.Log("Anchor_Center/Root/ListTitle/Label_TitleHighScore is null!");
            this.m_Label_TitleHighScore = WidgetFactory.CreateWidget<IXUILabel>();
        }
        // This is the last binding. After it, Init returns with every field assigned, either from
        // the hierarchy or from WidgetFactory.
        this.m_Label_TitleKill = GetUIObject("Anchor_Center/Root/ListTitle/Label_TitleKill") as IXUILabel;
        if (this.m_Label_TitleKill == null)
        {
            Debug.Log("Anchor_Center/Root/ListTitle/Label_TitleKill is null!");
            this.m_Label_TitleKill = WidgetFactory.CreateWidget<IXUILabel>();
        }
    }
}
