/*
 * Init resolves the minimap dialog's info list and its two kill-count labels by nested path. Any
 * widget not found as the expected type is logged and replaced by a WidgetFactory widget.
 */
using UnityEngine;
using UILib.Export;
using Client.UI.UICommon;


public class DlgMiniMapBehaviour : Client.UI.UICommon.DlgBehaviourBase
{

    public override void Init()
    {
             base.Init();
             m_List_Info = GetUIObject("Anchor_TopRight/Root/List_Info") as IXUIList;
             if (m_List_Info == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_TopRight/Root/List_Info is null!");
                  m_List_Info = UILib.Export.WidgetFactory.CreateWidget<IXUIList>(); 
             }
             // Both kill labels share the "Anchor_TopRight/Root/KillCount" prefix, but the title
             // and the count are bound to separate label fields.
             m_Label_KillTitle = GetUIObject("Anchor_TopRight/Root/KillCount/Label_KillTitle") as IXUILabel;
             if (m_Label_KillTitle == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_TopRight/Root/KillCount/Label_KillTitle is null!");
                  m_Label_KillTitle = UILib.Export.WidgetFactory.CreateWidget<IXUILabel>(); 
             }
             m_Label_KillCount = GetUIObject("Anchor_TopRight/Root/KillCount/Label_KillCount") as IXUILabel;
             if (m_Label_KillCount == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_TopRight/Root/KillCount/Label_KillCount is null!");
                  m_Label_KillCount = UILib.Export.WidgetFactory.CreateWidget<IXUILabel>(); 
             }
    }


	/// <summary>
	/// Public fields, null until Init assigns them.
	/// </summary>
	public IXUIList m_List_Info = null;
	public IXUILabel m_Label_KillTitle = null;
	public IXUILabel m_Label_KillCount = null;
}
