/*
 * Binds four joystick sprites under Anchor_BottomLeft/Group_Joy in Init, after the base Init. Each
 * path is cast to IXUISprite, and a null result is logged with its path and replaced by a sprite
 * from WidgetFactory.
 */
using UnityEngine;
using Client;
using Client.UI.UICommon;
using System.Runtime.CompilerServices;
using UILib.Export;

public class DlgJoyStickBehaviour : DlgBehaviourBase
{

    public IXUISprite m_Sprite_Arrow = null;

    public IXUISprite m_Sprite_Joy = null;

    public IXUISprite m_Sprite_Mask = null;

    public IXUISprite m_Sprite_BG = null;


    public override void Init()
    {
        base.Init();
        // Sprite_Arrow is one level deeper than the others, under Sprite_ArrowParent. The full
        // path is given, so no field is bound for that parent node.
        this.m_Sprite_Arrow = GetUIObject("Anchor_BottomLeft/Group_Joy/Sprite_ArrowParent/Sprite_Arrow") as IXUISprite;
        if (this.m_Sprite_Arrow == null)
        {
            Debug.Log("Anchor_BottomLeft/Group_Joy/Sprite_ArrowParent/Sprite_Arrow is null!");
            this.m_Sprite_Arrow = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_Sprite_Joy = GetUIObject("Anchor_BottomLeft/Group_Joy/Sprite_Joy") as IXUISprite;
        if (this.m_Sprite_Joy == null)
        {
            Debug.Log("Anchor_BottomLeft/Group_Joy/Sprite_Joy is null!");
            this.m_Sprite_Joy = WidgetFactory.CreateWidget<IXUISprite>();
        }
        this.m_Sprite_Mask = GetUIObject("Anchor_BottomLeft/Group_Joy/Sprite_Mask") as IXUISprite;
        if (this.m_Sprite_Mask == null)
        {
            Debug.Log("Anchor_BottomLeft/Group_Joy/Sprite_Mask is null!");
            this.m_Sprite_Mask = WidgetFactory.CreateWidget<IXUISprite>();
        }
        // Every lookup is independent, so a missing BG does not affect the Mask, Joy or Arrow
        // sprites already bound.
        this.m_Sprite_BG = GetUIObject("Anchor_BottomLeft/Group_Joy/Sprite_BG") as IXUISprite;
        if (this.m_Sprite_BG == null)
        {
            Debug.Log("Anchor_BottomLeft/Group_Joy/Sprite_BG is null!");
            this.m_Sprite_BG = WidgetFactory.CreateWidget<IXUISprite>();
        }
    }
}
