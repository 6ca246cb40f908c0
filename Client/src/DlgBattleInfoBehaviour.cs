/*
 * Binds the battle info dialog's widgets when Init runs: a list, the player's own info, rank,
 * score and kill labels under the top-right Tweenobj node, a settings button at top left and a
 * timer label at top. Each lookup that fails logs its path and falls back to a WidgetFactory
 * widget, so a missing prefab child shows up only as a log line.
 */
using UnityEngine;

using UILib.Export;
using Utility.Export;
using LitJson;

using Client.UI.UICommon;

public class DlgBattleInfoBehaviour : DlgBehaviourBase
{
    public override void Init()
    {
        base.Init ();
        // Path strings must match the prefab hierarchy as GetUIObject resolves it. The info, rank
        // and score labels below share this Tweenobj parent.
        m_List_Info = GetUIObject("Anchor_TopRight/TweenRoot/Tweenobj/List_Info") as IXUIList;
        if (null == m_List_Info)
        {
            UnityEngine.Debug.Log("Anchor_TopRight/TweenRoot/Tweenobj/List_Info is null!");
            m_List_Info = WidgetFactory.CreateWidget<IXUIList>();
        }
        m_Label_MyInfo = GetUIObject("Anchor_TopRight/TweenRoot/Tweenobj/Label_MyInfo") as IXUILabel;
        if (null == m_Label_MyInfo)
        {
            UnityEngine.Debug.Log("Anchor_TopRight/TweenRoot/Tweenobj/Label_MyInfo is null!");
            m_Label_MyInfo = WidgetFactory.CreateWidget<IXUILabel>();
        }
        m_Label_MyRank = GetUIObject("Anchor_TopRight/TweenRoot/Tweenobj/Label_MyRank") as IXUILabel;
        if (null == m_Label_MyRank)
        {
            UnityEngine.Debug.Log("Anchor_TopRight/TweenRoot/Tweenobj/Label_MyRank is null!");
            m_Label_MyRank = WidgetFactory.CreateWidget<IXUILabel>();
        }
        m_Label_MyScore = GetUIObject("Anchor_TopRight/TweenRoot/Tweenobj/Label_MyScore") as IXUILabel;
        if (null == m_Label_MyScore)
        {
            UnityEngine.Debug.Log("Anchor_TopRight/TweenRoot/Tweenobj/Label_MyScore is null!");
            m_Label_MyScore = WidgetFactory.CreateWidget<IXUILabel>();
        }
        // The kill title and kill count sit under their own KillCount node beneath Tweenobj.
        m_Label_KillTitle = GetUIObject("Anchor_TopRight/TweenRoot/Tweenobj/KillCount/Label_KillTitle") as IXUILabel;
        if (null == m_Label_KillTitle)
        {
            UnityEngine.Debug.Log("Anchor_TopRight/TweenRoot/Tweenobj/KillCount/Label_KillTitle is null!");
            m_Label_KillTitle = WidgetFactory.CreateWidget<IXUILabel>();
        }
        m_Label_KillCount = GetUIObject("Anchor_TopRight/TweenRoot/Tweenobj/KillCount/Label_KillCount") as IXUILabel;
        if (null == m_Label_KillCount)
        {
            UnityEngine.Debug.Log("Anchor_TopRight/TweenRoot/Tweenobj/KillCount/Label_KillCount is null!");
            m_Label_KillCount = WidgetFactory.CreateWidget<IXUILabel>();
        }
        // The settings button and timer label hang from different anchors than the info block, so
        // their paths do not share the Anchor_TopRight prefix.
        m_Button_Setting = GetUIObject("Anchor_TopLeft/Root/Button_Setting") as IXUIButton;
        if (null == m_Button_Setting)
        {
            UnityEngine.Debug.Log("Anchor_TopLeft/Root/Button_Setting is null!");
            m_Button_Setting = WidgetFactory.CreateWidget<IXUIButton>();
        }
        m_Label_TimeCount = GetUIObject("Anchor_Top/Label_TimeCount") as IXUILabel;
        if (null == m_Label_TimeCount)
        {
            UnityEngine.Debug.Log("Anchor_Top/Label_TimeCount is null!");
            m_Label_TimeCount = WidgetFactory.CreateWidget<IXUILabel>();
        }
    }

    /// <summary>
    /// These fields stay null until Init runs. After that, each holds either the found widget or
    /// its fallback.
    /// </summary>
    public IXUIList m_List_Info = null;
    public IXUILabel m_Label_MyInfo = null;
    public IXUILabel m_Label_MyRank = null;
    public IXUILabel m_Label_MyScore = null;
    public IXUILabel m_Label_KillTitle = null;
    public IXUILabel m_Label_KillCount = null;
    public IXUIButton m_Button_Setting = null;
    public IXUILabel m_Label_TimeCount = null;
}
