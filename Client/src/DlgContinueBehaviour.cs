/*
 * Binds the continue dialog's widgets when Init runs, after base Init. These are a reborn button
 * with its revive label, paired value and title labels for score, kills, time and remaining time,
 * an exit button and a defeat label. Each lookup resolves a fixed path. On failure the path is
 * logged and a widget from WidgetFactory takes its place, so each field is assigned either way.
 * The paths must be kept in step with the prefab hierarchy when it changes.
 */
using UnityEngine;

using UILib.Export;
using Utility.Export;
using LitJson;

using Client.UI.UICommon;

public class DlgContinueBehaviour : DlgBehaviourBase
{
    public override void Init()
    {
        base.Init ();
        m_Button_Reborn = GetUIObject("Button_Reborn") as IXUIButton;
        if (null == m_Button_Reborn)
        {
            UnityEngine.Debug.Log("Button_Reborn is null!");
            m_Button_Reborn = WidgetFactory.CreateWidget<IXUIButton>();
        }
        // The revive label is a child of the reborn button, so its path begins with Button_Reborn.
        m_Label_revive = GetUIObject("Button_Reborn/Label_revive") as IXUILabel;
        if (null == m_Label_revive)
        {
            UnityEngine.Debug.Log("Button_Reborn/Label_revive is null!");
            m_Label_revive = WidgetFactory.CreateWidget<IXUILabel>();
        }
        // Label_Desc is the only label directly under Labels rather than inside a row node.
        m_Label_Desc = GetUIObject("Labels/Label_Desc") as IXUILabel;
        if (null == m_Label_Desc)
        {
            UnityEngine.Debug.Log("Labels/Label_Desc is null!");
            m_Label_Desc = WidgetFactory.CreateWidget<IXUILabel>();
        }
        // The score, kill and time rows each pair a value label with a title label under a shared
        // node in Labels.
        m_Label_Score = GetUIObject("Labels/Score/Label_Score") as IXUILabel;
        if (null == m_Label_Score)
        {
            UnityEngine.Debug.Log("Labels/Score/Label_Score is null!");
            m_Label_Score = WidgetFactory.CreateWidget<IXUILabel>();
        }
        m_Label_Score_Title = GetUIObject("Labels/Score/Label_Score_Title") as IXUILabel;
        if (null == m_Label_Score_Title)
        {
            UnityEngine.Debug.Log("Labels/Score/Label_Score_Title is null!");
            m_Label_Score_Title = WidgetFactory.CreateWidget<IXUILabel>();
        }
        m_Label_KillCount = GetUIObject("Labels/Kill/Label_KillCount") as IXUILabel;
        if (null == m_Label_KillCount)
        {
            UnityEngine.Debug.Log("Labels/Kill/Label_KillCount is null!");
            m_Label_KillCount = WidgetFactory.CreateWidget<IXUILabel>();
        }
        m_Label_Kill_Title = GetUIObject("Labels/Kill/Label_Kill_Title") as IXUILabel;
        if (null == m_Label_Kill_Title)
        {
            UnityEngine.Debug.Log("Labels/Kill/Label_Kill_Title is null!");
            m_Label_Kill_Title = WidgetFactory.CreateWidget<IXUILabel>();
        }
        // The Time row follows the same value-and-title pairing and is separate from the
        // RemainTime row bound after it.
        m_Label_Time = GetUIObject("Labels/Time/Label_Time") as IXUILabel;
        if (null == m_Label_Time)
        {
            UnityEngine.Debug.Log("Labels/Time/Label_Time is null!");
            m_Label_Time = WidgetFactory.CreateWidget<IXUILabel>();
        }
        m_Label_Time_Title = GetUIObject("Labels/Time/Label_Time_Title") as IXUILabel;
        if (null == m_Label_Time_Title)
        {
            UnityEngine.Debug.Log("Labels/Time/Label_Time_Title is null!");
            m_Label_Time_Title = WidgetFactory.CreateWidget<IXUILabel>();
        }
        // RemainTime is fetched as a group, separately from the two labels inside it, which gives
        // a handle on the whole remaining-time row.
        m_RemainTime = GetUIObject("Labels/RemainTime") as IXUIGroup;
        if (null == m_RemainTime)
        {
            UnityEngine.Debug.Log("Labels/RemainTime is null!");
            m_RemainTime = WidgetFactory.CreateWidget<IXUIGroup>();
        }
        m_Label_TimeRemain = GetUIObject("Labels/RemainTime/Label_TimeRemain") as IXUILabel;
        if (null == m_Label_TimeRemain)
        {
            UnityEngine.Debug.Log("Labels/RemainTime/Label_TimeRemain is null!");
            m_Label_TimeRemain = WidgetFactory.CreateWidget<IXUILabel>();
        }
        m_Label_TimeRemain_Title = GetUIObject("Labels/RemainTime/Label_TimeRemain_Title") as IXUILabel;
        if (null == m_Label_TimeRemain_Title)
        {
            UnityEngine.Debug.Log("Labels/RemainTime/Label_TimeRemain_Title is null!");
            m_Label_TimeRemain_Title = WidgetFactory.CreateWidget<IXUILabel>();
        }
        // The exit button is the only widget here that sits under an anchor node, Anchor_TopLeft.
        m_Button_Exit = GetUIObject("Anchor_TopLeft/Button_Exit") as IXUIButton;
        if (null == m_Button_Exit)
        {
            UnityEngine.Debug.Log("Anchor_TopLeft/Button_Exit is null!");
            m_Button_Exit = WidgetFactory.CreateWidget<IXUIButton>();
        }
        // Label_Defeat sits directly under the dialog root, outside Labels.
        m_Label_Defeat = GetUIObject("Label_Defeat") as IXUILabel;
        if (null == m_Label_Defeat)
        {
            UnityEngine.Debug.Log("Label_Defeat is null!");
            m_Label_Defeat = WidgetFactory.CreateWidget<IXUILabel>();
        }
    }

    /// <summary>
    /// All fourteen fields are public and stay null until Init assigns them.
    /// </summary>
    public IXUIButton m_Button_Reborn = null;
    public IXUILabel m_Label_revive = null;
    public IXUILabel m_Label_Desc = null;
    public IXUILabel m_Label_Score = null;
    public IXUILabel m_Label_Score_Title = null;
    public IXUILabel m_Label_KillCount = null;
    public IXUILabel m_Label_Kill_Title = null;
    public IXUILabel m_Label_Time = null;
    public IXUILabel m_Label_Time_Title = null;
    public IXUIGroup m_RemainTime = null;
    public IXUILabel m_Label_TimeRemain = null;
    public IXUILabel m_Label_TimeRemain_Title = null;
    public IXUIButton m_Button_Exit = null;
    public IXUILabel m_Label_Defeat = null;
}
