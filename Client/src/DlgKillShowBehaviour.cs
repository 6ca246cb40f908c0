/*
 * Binds a list and three tip labels under Anchor_Top/Root in Init, after the base Init. Each
 * missing or wrongly typed node is logged by path and replaced with a widget from WidgetFactory.
 */
using UnityEngine;
using Client;
using Client.UI.UICommon;
using System.Runtime.CompilerServices;
using UILib.Export;

public class DlgKillShowBehaviour : DlgBehaviourBase
{

    public IXUIList m_List_Show = null;

    public IXUILabel m_RunSkillTipLabel = null;

    public IXUILabel m_FireSkillTipLabel = null;

    public IXUILabel m_UnUseTipLabel = null;


    public override void Init()
    {
        base.Init();
        // List_Show is an IXUIList, and the three labels are its siblings under Root, not items
        // inside it.
        this.m_List_Show = GetUIObject("Anchor_Top/Root/List_Show") as IXUIList;
        if (this.m_List_Show == null)
        {
            Debug.Log("Anchor_Top/Root/List_Show is null!");
            this.m_List_Show = WidgetFactory.CreateWidget<IXUIList>();
        }
        this.m_RunSkillTipLabel = GetUIObject("Anchor_Top/Root/RunSkillTipLabel") as IXUILabel;
        if (this.m_RunSkillTipLabel == null)
        {
            Debug.Log("Anchor_Top/Root/RunSkillTipLabel is null!");
            this.m_RunSkillTipLabel = WidgetFactory.CreateWidget<IXUILabel>();
        }
        this.m_FireSkillTipLabel = GetUIObject("Anchor_Top/Root/FireSkillTipLabel") as IXUILabel;
        if (this.m_FireSkillTipLabel == null)
        {
            Debug.Log("Anchor_Top/Root/FireSkillTipLabel is null!");
            this.m_FireSkillTipLabel = WidgetFactory.CreateWidget<IXUILabel>();
        }
        // Each of the four lookups has its own fallback, so the tip labels are bound even if
        // List_Show was not found.
        this.m_UnUseTipLabel = GetUIObject("Anchor_Top/Root/UnUseTipLabel") as IXUILabel;
        if (this.m_UnUseTipLabel == null)
        {
            Debug.Log("Anchor_Top/Root/UnUseTipLabel is null!");
            this.m_UnUseTipLabel = WidgetFactory.CreateWidget<IXUILabel>();
        }
    }
}
