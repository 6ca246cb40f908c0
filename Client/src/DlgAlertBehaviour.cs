/*
 * Resolves the alert dialog's crown sprite and info label by child path when Init runs, after base
 * Init. A path that does not resolve is logged, and a widget from WidgetFactory takes its place.
 */
using UnityEngine;

using UILib.Export;
using Utility.Export;
using LitJson;

using Client.UI.UICommon;

public class DlgAlertBehaviour : DlgBehaviourBase
{
    public override void Init()
    {
        base.Init ();
        m_Sprite_Crown = GetUIObject("Sprite_Crown") as IXUISprite;
        if (null == m_Sprite_Crown)
        {
            UnityEngine.Debug.Log("Sprite_Crown is null!");
            m_Sprite_Crown = WidgetFactory.CreateWidget<IXUISprite>();
        }
        m_Label_Info = GetUIObject("Label_Info") as IXUILabel;
        if (null == m_Label_Info)
        {
            UnityEngine.Debug.Log("Label_Info is null!");
            m_Label_Info = WidgetFactory.CreateWidget<IXUILabel>();
        }
    }

    public IXUISprite m_Sprite_Crown = null;
    public IXUILabel m_Label_Info = null;
}
