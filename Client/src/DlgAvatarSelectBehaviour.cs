/*
 * Looks up the avatar picture and avatar list under Anchor_Center/Root when Init runs. Each failed
 * lookup logs its path and substitutes a WidgetFactory widget, so renaming or moving either child
 * in the prefab only shows up in the log.
 */
using UnityEngine;

using UILib.Export;
using Utility.Export;
using LitJson;

using Client.UI.UICommon;

public class DlgAvatarSelectBehaviour : DlgBehaviourBase
{
    public override void Init()
    {
        base.Init ();
        m_Texture_Avatar = GetUIObject("Anchor_Center/Root/Texture_Avatar") as IXUIPicture;
        if (null == m_Texture_Avatar)
        {
            UnityEngine.Debug.Log("Anchor_Center/Root/Texture_Avatar is null!");
            m_Texture_Avatar = WidgetFactory.CreateWidget<IXUIPicture>();
        }
        m_List_Avatars = GetUIObject("Anchor_Center/Root/List_Avatars") as IXUIList;
        if (null == m_List_Avatars)
        {
            UnityEngine.Debug.Log("Anchor_Center/Root/List_Avatars is null!");
            m_List_Avatars = WidgetFactory.CreateWidget<IXUIList>();
        }
    }

    public IXUIPicture m_Texture_Avatar = null;
    public IXUIList m_List_Avatars = null;
}
