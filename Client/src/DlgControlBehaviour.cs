/*
 * Binds the control dialog's widgets by looking each one up under its path in the UI hierarchy and
 * casting it to the expected widget interface. Init is the only method: it calls the base Init
 * first, then fills the public fields one after another. Any lookup that gives null is logged with
 * its path and replaced with a widget made by WidgetFactory, and Init carries on with the
 * remaining fields.
 */
using UnityEngine;
using Client;
using Client.UI.UICommon;
using System.Runtime.CompilerServices;
using UILib.Export;

/// <summary>
/// Holds one public field per bound widget. Every field starts as null and gets its value in Init,
/// so code that reads the fields before Init has run sees null.
/// </summary>
public class DlgControlBehaviour : DlgBehaviourBase
{
    /// <summary>
    /// The Fire button and the Duration and Cooldown progress bars are sibling nodes under
    /// Anchor_BottomRight/Anchor_Offset.
    /// </summary>
    public IXUIButton m_Button_Fire = null;

    public IXUIProgress m_Progress_Duration = null;

    public IXUIProgress m_Progress_Cooldown = null;

    public IXUIButton m_Button_Item = null;

    public IXUISprite m_Sprite_Item = null;

    public IXUILabel m_Label_ItemDesc = null;

    public IXUIButton m_Button_ChangeSpeed = null;

    public IXUISprite m_Sprite_ChangeSpeed = null;

    public IXUISprite m_Sprite_ChangeSpeedStop = null;

    public IXUISprite m_Sprite_NextType = null;

    public IXUISprite m_Sprite_chongping = null;

    public IXUIProgress m_Progress_Stamina = null;

    public IXUIProgress m_Progress_Stamina_On_Button = null;


    /// <summary>
    /// Each binding takes the same three steps: look up by path, cast with as, and on null log the
    /// path and create a widget of the same interface. A missing node and a node of the wrong
    /// widget type both give null from the as cast, so both take the fallback branch.
    /// </summary>
    public override void Init()
    {
        // The base Init runs before any GetUIObject call, so whatever the base class sets up is
        // ready before the first lookup.
        base.Init();
        this.m_Button_Fire = GetUIObject("Anchor_BottomRight/Anchor_Offset/Button_Fire") as IXUIButton;
        if (this.m_Button_Fire == null)
        {
            // Debug.Log only writes a message and does not throw, so one missing node never stops
            // the bindings after it.
            Debug.Log("Anchor_BottomRight/Anchor_Offset/Button_Fire is null!");
            // The fallback is requested with the same interface type the as cast expected, so the
            // field is assigned on both branches.
            this.m_Button_Fire = WidgetFactory.CreateWidget<IXUIButton>();
        }
        this.m_Progress_Duration = GetUIObject("Anchor_BottomRight/Anchor_Offset/Progress_Duration") as IXUIProgress;
        if (this.m_Progress_Duration == null)
        {
            Debug.Log("Anchor_BottomRight/Anchor_Offset/Progress_Duration is null!");
            this.m_Progress_Duration = WidgetFactory.CreateWidget<IXUIProgress>();
        }
        this.m_Progress_Cooldown = GetUIObject("Anchor_BottomRight/Anchor_Offset/Progress_Cooldown") as IXUIProgress;
        if (this.m_Progress_Cooldown == null)
        {
            Debug.Log("Anchor_BottomRight/Anchor_Offset/Progress_Cooldown is null!");
            this.m_Progress_Cooldown = WidgetFactory.CreateWidget<IXUIProgress>();
        }
        this.m_Button_Item = GetUIObject("Anchor_BottomRight/Anchor_Offset/Button_Item") as IXUIButton;
        if (this.m_Button_Item == null)
        {
            Debug.Log("Anchor_BottomRight/Anchor_Offset/Button_Item is null!");
            this.m_Button_Item = WidgetFactory.CreateWidget<IXUIButton>();
        }
        // Sprite_Item and Label_ItemDesc are looked up by full paths beneath Button_Item. No
        // lookup reads a field set earlier in Init, so these do not depend on m_Button_Item having
        // been found.
        this.m_Sprite_Item = GetUIObject("Anchor_BottomRight/Anchor_Offset/Button_Item/Sprite_Item") as IXUISprite;
        if (this.m_Sprite_Item == null)
        {
            Debug.Log("Anchor_BottomRight/Anchor_Offset/Button_Item/Sprite_Item is null!");
            this.m_Sprite_Item = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_Label_ItemDesc = GetUIObject("Anchor_BottomRight/Anchor_Offset/Button_Item/Label_ItemDesc") as IXUILabel;
        if (this.m_Label_ItemDesc == null)
        {
            Debug.Log("Anchor_BottomRight/Anchor_Offset/Button_Item/Label_ItemDesc is null!");
            this.m_Label_ItemDesc = WidgetFactory.CreateWidget<IXUILabel>();
        }
        this.m_Button_ChangeSpeed = GetUIObject("Anchor_BottomRight/Anchor_Offset/Button_ChangeSpeed") as IXUIButton;
        if (this.m_Button_ChangeSpeed == null)
        {
            Debug.Log("Anchor_BottomRight/Anchor_Offset/Button_ChangeSpeed is null!");
            this.m_Button_ChangeSpeed = WidgetFactory.CreateWidget<IXUIButton>();
        }
        // Sprite_ChangeSpeed and Sprite_ChangeSpeedStop are separate children of
        // Button_ChangeSpeed, and each gets its own field and its own fallback.
        this.m_Sprite_ChangeSpeed = GetUIObject("Anchor_BottomRight/Anchor_Offset/Button_ChangeSpeed/Sprite_ChangeSpeed") as IXUISprite;
        if (this.m_Sprite_ChangeSpeed == null)
        {
            Debug.Log("Anchor_BottomRight/Anchor_Offset/Button_ChangeSpeed/Sprite_ChangeSpeed is null!");
            this.m_Sprite_ChangeSpeed = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_Sprite_ChangeSpeedStop = GetUIObject("Anchor_BottomRight/Anchor_Offset/Button_ChangeSpeed/Sprite_ChangeSpeedStop") as IXUISprite;
        if (this.m_Sprite_ChangeSpeedStop == null)
        {
            Debug.Log("Anchor_BottomRight/Anchor_Offset/Button_ChangeSpeed/Sprite_ChangeSpeedStop is null!");
            this.m_Sprite_ChangeSpeedStop = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_Sprite_NextType = GetUIObject("Anchor_BottomRight/Anchor_Offset/Sprite_NextType") as IXUISprite;
        if (this.m_Sprite_NextType == null)
        {
            Debug.Log("Anchor_BottomRight/Anchor_Offset/Sprite_NextType is null!");
            this.m_Sprite_NextType = WidgetFactory.CreateWidget<IXUISprite>();
        }
        // This path and Progress_Stamina have no anchor prefix, so both are looked up at the top
        // level GetUIObject searches rather than under Anchor_BottomRight.
        this.m_Sprite_chongping = GetUIObject("Sprite_chongping") as IXUISprite;
        if (this.m_Sprite_chongping == null)
        {
            Debug.Log("Sprite_chongping is null!");
            this.m_Sprite_chongping = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_Progress_Stamina = GetUIObject("Progress_Stamina") as IXUIProgress;
        if (this.m_Progress_Stamina == null)
        {
            Debug.Log("Progress_Stamina is null!");
            this.m_Progress_Stamina = WidgetFactory.CreateWidget<IXUIProgress>();
        }
        // A second stamina progress widget, bound under the bottom-right offset anchor
        // independently of m_Progress_Stamina. Either one can fall back without affecting the
        // other.
        this.m_Progress_Stamina_On_Button = GetUIObject("Anchor_BottomRight/Anchor_Offset/Progress_Stamina_On_Button") as IXUIProgress;
        if (this.m_Progress_Stamina_On_Button == null)
        {
            Debug.Log("Anchor_BottomRight/Anchor_Offset/Progress_Stamina_On_Button is null!");
            this.m_Progress_Stamina_On_Button = WidgetFactory.CreateWidget<IXUIProgress>();
        }
    }
}
