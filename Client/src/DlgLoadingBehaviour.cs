/*
 * Binds the loading dialog's four widgets to public fields when Init runs. Each widget is fetched
 * from GetUIObject by a slash-separated path and cast with 'as'. When that gives null, the path is
 * logged and a widget from WidgetFactory.CreateWidget is assigned in its place. The fields hold
 * null until Init has run.
 */
using UnityEngine;
using UILib.Export;
using Client.UI.UICommon;


public class DlgLoadingBehaviour : Client.UI.UICommon.DlgBehaviourBase
{

    public override void Init()
    {
             // base.Init runs before the first lookup, so the base class setup comes ahead of
             // every GetUIObject call.
             base.Init();
             m_Sprite_logo = GetUIObject("Anchor_Center/Sprite_logo") as IXUISprite;
             // The 'as' cast gives null both when nothing is returned and when the returned object
             // is not an IXUISprite, so either case takes this branch.
             if (m_Sprite_logo == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Center/Sprite_logo is null!");
                  m_Sprite_logo = UILib.Export.WidgetFactory.CreateWidget<IXUISprite>(); 
             }
             m_Label_loading = GetUIObject("Anchor_Center/Label_loading") as IXUILabel;
             if (m_Label_loading == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Center/Label_loading is null!");
                  m_Label_loading = UILib.Export.WidgetFactory.CreateWidget<IXUILabel>(); 
             }
             m_Label_loadingProgress = GetUIObject("Anchor_Bottom/Label_LoadingProgress") as IXUILabel;
             if (m_Label_loadingProgress == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Bottom/Label_LoadingProgress is null!");
                  m_Label_loadingProgress = UILib.Export.WidgetFactory.CreateWidget<IXUILabel>(); 
             }
             m_Progress_loading = GetUIObject("Anchor_Bottom/Progress_Loading") as IXUIProgress;
             if (m_Progress_loading == null) 
             { 
                  UnityEngine.Debug.Log("Anchor_Bottom/Progress_Loading is null!");
                  m_Progress_loading = UILib.Export.WidgetFactory.CreateWidget<IXUIProgress>(); 
             }
    }
	/// <summary>
	/// Public fields, null until Init assigns them; Init assigns all four.
	/// </summary>
	public IXUISprite m_Sprite_logo = null;
	public IXUILabel m_Label_loading = null;
	public IXUILabel m_Label_loadingProgress = null;
	public IXUIProgress m_Progress_loading = null;
}
