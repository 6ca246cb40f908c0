/*
 * Init fetches the revive dialog's play sprite, time progress bar and close button by names that
 * have no parent segment. Any of them that is missing or of another widget type is logged and
 * replaced by a WidgetFactory widget.
 */
using UnityEngine;
using UILib.Export;
using Client.UI.UICommon;


public class DlgReviveBehaviour : Client.UI.UICommon.DlgBehaviourBase
{

    public override void Init()
    {
             base.Init();
             m_Sprite_Play = GetUIObject("Sprite_Play") as IXUISprite;
             if (m_Sprite_Play == null) 
             { 
                  UnityEngine.Debug.Log("Sprite_Play is null!");
                  m_Sprite_Play = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
             // ProgressBar_Time is cast to IXUIProgress, so a node of another widget type at this
             // name also ends in the fallback below.
             m_ProgressBar_Time = GetUIObject("ProgressBar_Time") as IXUIProgress;
             if (m_ProgressBar_Time == null) 
             { 
                  UnityEngine.Debug.Log("ProgressBar_Time is null!");
                  m_ProgressBar_Time = UILib.Export.WidgetFactory.CreateWidget<IXUIProgress>(); 
             }
             m_Button_Close = GetUIObject("Button_Close") as IXUIButton;
             if (m_Button_Close == null) 
             { 
                  UnityEngine.Debug.Log("Button_Close is null!");
                  m_Button_Close = UILib.Export.WidgetFactory.CreateWidget<IXUIButton>(); 
             }
    }
	/// <summary>
	/// These fields are null until Init assigns them, so reading them earlier gives null.
	/// </summary>
	public IXUISprite m_Sprite_Play = null;
	public IXUIProgress m_ProgressBar_Time = null;
	public IXUIButton m_Button_Close = null;
}
