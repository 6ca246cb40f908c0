/*
 * Binds the single IXUIList at List_HeadInfo after the base Init. A missing or wrongly typed node
 * is logged by path, and WidgetFactory creates a list instead.
 */
using UnityEngine;
using Client;
using Client.UI.UICommon;
using System.Runtime.CompilerServices;
using UILib.Export;

public class DlgHeadInfoBehaviour : DlgBehaviourBase
{
    public IXUIList m_List_HeadInfo = null;


    public override void Init()
    {
        base.Init();
        this.m_List_HeadInfo = GetUIObject("List_HeadInfo") as IXUIList;
        if (this.m_List_HeadInfo == null)
        {
            Debug.Log("List_HeadInfo is null!");
            this.m_List_HeadInfo = WidgetFactory.CreateWidget<IXUIList>();
        }
    }
}
