/*
 * Init looks up the login dialog's name input, two top-right controls and the play button by path.
 * Each miss is logged, and a WidgetFactory widget takes the place of the null the cast gave.
 */
using UnityEngine;
using UILib.Export;
using Client.UI.UICommon;


public class DlgLoginBehaviour : Client.UI.UICommon.DlgBehaviourBase
{

    public override void Init()
    {
             base.Init();
             m_Input_Name = GetUIObject("Input_Name") as IXUIInput;
             if (m_Input_Name == null) 
             { 
                  UnityEngine.Debug.Log("Input_Name is null!");
                  m_Input_Name = UILib.Export.WidgetFactory.CreateWidget<IXUIInput>(); 
             }
             // The path string and the log text repeat the same path, so changing one without the
             // other makes the log name the wrong node.
             m_Button_Appraise = GetUIObject("Anchor_TopRight/Button_Appraise") as IXUIButton;
             if (m_Button_Appraise == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_TopRight/Button_Appraise is null!");
                  m_Button_Appraise = UILib.Export.WidgetFactory.CreateWidget<IXUIButton>(); 
             }
             // If Checkbox_Sound exists but is not an IXUICheckBox, the cast yields null and this
             // fallback runs just as it would for a missing node.
             m_Checkbox_Sound = GetUIObject("Anchor_TopRight/Checkbox_Sound") as IXUICheckBox;
             if (m_Checkbox_Sound == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_TopRight/Checkbox_Sound is null!");
                  m_Checkbox_Sound = UILib.Export.WidgetFactory.CreateWidget<IXUICheckBox>(); 
             }
             m_Button_Play = GetUIObject("Button_Play") as IXUIButton;
             if (m_Button_Play == null) 
             { 
                  UnityEngine.Debug.Log("Button_Play is null!");
                  m_Button_Play = UILib.Export.WidgetFactory.CreateWidget<IXUIButton>(); 
             }
    }


	/// <summary>
	/// These fields are null until Init assigns them.
	/// </summary>
	public IXUIInput m_Input_Name = null;
	public IXUIButton m_Button_Appraise = null;
	public IXUICheckBox m_Checkbox_Sound = null;
	public IXUIButton m_Button_Play = null;
}
