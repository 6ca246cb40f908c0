/*
 * Binds a tutorial dialog's widgets to typed fields. Init runs the base initialisation, then looks
 * up each widget by a path string and casts it to IXUISprite, IXUIButton or IXUILabel. Any lookup
 * that yields nothing usable is logged and replaced with a widget from WidgetFactory, so no field
 * keeps the null lookup result. The fields are public and hold null until Init has run, so reading
 * them earlier gets null.
 */
using UnityEngine;

public class DlgTutorialBehaviour : Client.UI.UICommon.DlgBehaviourBase
{

    /// <summary>
    /// Both of these are looked up by bare names with no anchor prefix, unlike most of the others.
    /// </summary>
    public Client.UI.UICommon.IXUISprite m_Sprite_StartBg = null;
    public Client.UI.UICommon.IXUIButton m_Button_StartTutorial = null;

    /// <summary>
    /// This group mixes prefixes: the guide sprite and content sit under Anchor_Top, the mask at
    /// the top level, and the two labels under Anchor_Bottom. Each field's path in Init, not its
    /// place in this list, decides where it is found.
    /// </summary>
    public Client.UI.UICommon.IXUISprite m_Sprite_GuideBG = null;
    public Client.UI.UICommon.IXUILabel m_Label_GuideContent = null;
    public Client.UI.UICommon.IXUISprite m_Sprite_BlackMask = null;
    public Client.UI.UICommon.IXUILabel m_Label_continue = null;
    public Client.UI.UICommon.IXUILabel m_Label_gesture = null;

    /// <summary>
    /// The left and right pairs are found under Anchor_TopLeft and Anchor_TopRight respectively.
    /// </summary>
    public Client.UI.UICommon.IXUISprite m_Sprite_left = null;
    public Client.UI.UICommon.IXUILabel m_Label_left = null;

    public Client.UI.UICommon.IXUISprite m_Sprite_Right = null;
    public Client.UI.UICommon.IXUILabel m_Label_right = null;

    /// <summary>
    /// All six of these are found under Anchor_Center.
    /// </summary>
    public Client.UI.UICommon.IXUISprite m_Sprite_popTip = null;
    public Client.UI.UICommon.IXUILabel m_Label_popContinue = null;
    public Client.UI.UICommon.IXUILabel m_Label_popBefore = null;
    public Client.UI.UICommon.IXUILabel m_Label_popAfter = null;
    public Client.UI.UICommon.IXUILabel m_Label_popDesc = null;
    public Client.UI.UICommon.IXUILabel m_Label_popEnemy = null;

    /// <summary>
    /// These three are found under Panel rather than an Anchor_ prefix.
    /// </summary>
    public Client.UI.UICommon.IXUISprite m_Sprite_modeBasis = null;
    public Client.UI.UICommon.IXUILabel m_Label_modeContinue = null;
    public Client.UI.UICommon.IXUILabel m_Label_modeDesc = null;

    /// <summary>
    /// Runs the twenty lookups in declaration order. Each lookup is independent, so one failed
    /// lookup does not stop the rest.
    /// </summary>
    public override void Init()
    {
        // Called before any lookup, so whatever setup DlgBehaviourBase does is in place when the
        // inherited GetUIObject runs.
        base.Init();

        // The as cast yields null both when GetUIObject finds nothing and when the object found
        // does not implement IXUISprite. Both cases take the fallback branch below, and the log
        // message names only the path, so it does not tell them apart.
        m_Sprite_StartBg = GetUIObject("Sprite_StartBg") as Client.UI.UICommon.IXUISprite;
        if (null == m_Sprite_StartBg)
        {
            Debug.Log("Sprite_StartBg is null!");
            // The fallback comes from WidgetFactory rather than from the dialog's objects, and it
            // keeps the field from holding the null lookup result.
            m_Sprite_StartBg = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUISprite>();
        }
        // Same pattern with IXUIButton: an object found here that does not implement IXUIButton is
        // cast to null and replaced.
        m_Button_StartTutorial = GetUIObject("Button_StartTutorial") as Client.UI.UICommon.IXUIButton;
        if (null == m_Button_StartTutorial)
        {
            Debug.Log("Button_StartTutorial is null!");
            m_Button_StartTutorial = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUIButton>();
        }
        // Paths with a slash name a parent such as Anchor_Top before the widget. If an object is
        // renamed or moved without updating this string, the lookup fails and the field gets a
        // fallback widget; the log line is the only sign.
        m_Sprite_GuideBG = GetUIObject("Anchor_Top/Sprite_GuideBG") as Client.UI.UICommon.IXUISprite;
        if (null == m_Sprite_GuideBG)
        {
            Debug.Log("Anchor_Top/Sprite_GuideBG is null!");
            m_Sprite_GuideBG = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUISprite>();
        }
        m_Label_GuideContent = GetUIObject("Anchor_Top/Label_GuideContent") as Client.UI.UICommon.IXUILabel;
        if (null == m_Label_GuideContent)
        {
            Debug.Log("Anchor_Top/Label_GuideContent is null!");
            m_Label_GuideContent = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUILabel>();
        }
        m_Sprite_BlackMask = GetUIObject("Sprite_BlackMask") as Client.UI.UICommon.IXUISprite;
        if (null == m_Sprite_BlackMask)
        {
            Debug.Log("Sprite_BlackMask is null!");
            m_Sprite_BlackMask = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUISprite>();
        }
        m_Label_continue = GetUIObject("Anchor_Bottom/Label_continue") as Client.UI.UICommon.IXUILabel;
        if (null == m_Label_continue)
        {
            Debug.Log("Anchor_Bottom/Label_continue is null!");
            m_Label_continue = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUILabel>();
        }
        m_Label_gesture = GetUIObject("Anchor_Bottom/Label_gesture") as Client.UI.UICommon.IXUILabel;
        if (null == m_Label_gesture)
        {
            Debug.Log("Anchor_Bottom/Label_gesture is null!");
            m_Label_gesture = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUILabel>();
        }
        m_Sprite_left = GetUIObject("Anchor_TopLeft/Sprite_left") as Client.UI.UICommon.IXUISprite;
        if (null == m_Sprite_left)
        {
            Debug.Log("Anchor_TopLeft/Sprite_left is null!");
            m_Sprite_left = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUISprite>();
        }
        m_Label_left = GetUIObject("Anchor_TopLeft/Label_left") as Client.UI.UICommon.IXUILabel;
        if (null == m_Label_left)
        {
            Debug.Log("Anchor_TopLeft/Label_left is null!");
            m_Label_left = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUILabel>();
        }
        m_Sprite_Right = GetUIObject("Anchor_TopRight/Sprite_Right") as Client.UI.UICommon.IXUISprite;
        if (null == m_Sprite_Right)
        {
            Debug.Log("Anchor_TopRight/Sprite_Right is null!");
            m_Sprite_Right = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUISprite>();
        }
        m_Label_right = GetUIObject("Anchor_TopRight/Label_right") as Client.UI.UICommon.IXUILabel;
        if (null == m_Label_right)
        {
            Debug.Log("Anchor_TopRight/Label_right is null!");
            m_Label_right = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUILabel>();
        }
        m_Sprite_popTip = GetUIObject("Anchor_Center/Sprite_popTip") as Client.UI.UICommon.IXUISprite;
        if (null == m_Sprite_popTip)
        {
            Debug.Log("Anchor_Center/Sprite_popTip is null!");
            m_Sprite_popTip = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUISprite>();
        }
        m_Label_popContinue = GetUIObject("Anchor_Center/Label_popContinue") as Client.UI.UICommon.IXUILabel;
        if (null == m_Label_popContinue)
        {
            Debug.Log("Anchor_Center/Label_popContinue is null!");
            m_Label_popContinue = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUILabel>();
        }
        m_Label_popBefore = GetUIObject("Anchor_Center/Label_popBefore") as Client.UI.UICommon.IXUILabel;
        if (null == m_Label_popBefore)
        {
            Debug.Log("Anchor_Center/Label_popBefore is null!");
            m_Label_popBefore = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUILabel>();
        }
        m_Label_popAfter = GetUIObject("Anchor_Center/Label_popAfter") as Client.UI.UICommon.IXUILabel;
        if (null == m_Label_popAfter)
        {
            Debug.Log("Anchor_Center/Label_popAfter is null!");
            m_Label_popAfter = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUILabel>();
        }
        m_Label_popDesc = GetUIObject("Anchor_Center/Label_popDesc") as Client.UI.UICommon.IXUILabel;
        if (null == m_Label_popDesc)
        {
            Debug.Log("Anchor_Center/Label_popDesc is null!");
            m_Label_popDesc = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUILabel>();
        }
        m_Label_popEnemy = GetUIObject("Anchor_Center/Label_popEnemy") as Client.UI.UICommon.IXUILabel;
        if (null == m_Label_popEnemy)
        {
            Debug.Log("Anchor_Center/Label_popEnemy is null!");
            m_Label_popEnemy = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUILabel>();
        }
        m_Sprite_modeBasis = GetUIObject("Panel/Sprite_modeBasis") as Client.UI.UICommon.IXUISprite;
        if (null == m_Sprite_modeBasis)
        {
            Debug.Log("Panel/Sprite_modeBasis is null!");
            m_Sprite_modeBasis = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUISprite>();
        }
        m_Label_modeContinue = GetUIObject("Panel/Label_modeContinue") as Client.UI.UICommon.IXUILabel;
        if (null == m_Label_modeContinue)
        {
            Debug.Log("Panel/Label_modeContinue is null!");
            m_Label_modeContinue = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUILabel>();
        }
        // This is the last lookup. After it, Init returns with every field assigned, either from
        // the dialog or from WidgetFactory.
        m_Label_modeDesc = GetUIObject("Panel/Label_modeDesc") as Client.UI.UICommon.IXUILabel;
        if (null == m_Label_modeDesc)
        {
            Debug.Log("Panel/Label_modeDesc is null!");
            m_Label_modeDesc = UILib.Export.WidgetFactory.CreateWidget<Client.UI.UICommon.IXUILabel>();
        }
    }
}
