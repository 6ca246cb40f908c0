/*
 * Binds the end-of-round results dialog. Init resolves seventeen widgets by path, mostly under
 * Anchor_Center, and stores them in public fields that the dialog logic fills in. Each lookup
 * follows the same cast, null check, log and WidgetFactory fallback, so a missing or mistyped
 * object leaves a substitute widget instead of a null field. The lookups are independent of one
 * another, and their order only affects the order of log lines.
 */
using Client.UI.UICommon;
using UnityEngine;
using UILib.Export;                 // 用于 WidgetFactory

public class DlgSettlementBehaviour : DlgBehaviourBase
{
	public override void Init()
	{
		base.Init();
        // Caption labels (Result, Score, Rank, Kill) and their value labels further down are
        // separate objects, so a caption and its number are set through different fields.
        m_Label_Result = GetUIObject("Anchor_Center/Label_Result") as IXUILabel;
        if (null == m_Label_Result)
        {
            Debug.Log("Anchor_Center/Label_Result is null!");
            m_Label_Result = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        m_Label_Score = GetUIObject("Anchor_Center/Label_Score") as IXUILabel;
        if (null == m_Label_Score)
        {
            Debug.Log("Anchor_Center/Label_Score is null!");
            m_Label_Score = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        m_Label_Rank = GetUIObject("Anchor_Center/Label_Rank") as IXUILabel;
        if (null == m_Label_Rank)
        {
            Debug.Log("Anchor_Center/Label_Rank is null!");
            m_Label_Rank = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        m_Label_Kill = GetUIObject("Anchor_Center/Label_Kill") as IXUILabel;
        if (null == m_Label_Kill)
        {
            Debug.Log("Anchor_Center/Label_Kill is null!");
            m_Label_Kill = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        // Value labels are siblings of their captions under Anchor_Center, not children of them.
        m_Label_ScoreValue = GetUIObject("Anchor_Center/Label_ScoreValue") as IXUILabel;
        if (null == m_Label_ScoreValue)
        {
            Debug.Log("Anchor_Center/Label_ScoreValue is null!");
            m_Label_ScoreValue = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        m_Label_RankValue = GetUIObject("Anchor_Center/Label_RankValue") as IXUILabel;
        if (null == m_Label_RankValue)
        {
            Debug.Log("Anchor_Center/Label_RankValue is null!");
            m_Label_RankValue = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        m_Label_KillValue = GetUIObject("Anchor_Center/Label_KillValue") as IXUILabel;
        if (null == m_Label_KillValue)
        {
            Debug.Log("Anchor_Center/Label_KillValue is null!");
            m_Label_KillValue = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        // The field name drops the Value suffix its path carries: m_Label_Coin is bound to
        // Label_CoinValue, and the log message names the path, not the field.
        m_Label_Coin = GetUIObject("Anchor_Center/Label_CoinValue") as IXUILabel;
        if (null == m_Label_Coin)
        {
            Debug.Log("Anchor_Center/Label_CoinValue is null!");
            m_Label_Coin = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        // Both bonus labels sit under ClipPanel rather than directly under Anchor_Center, so
        // moving them out of that panel in the layout sends these two lookups to the fallback.
        m_Label_Bonus = GetUIObject("Anchor_Center/ClipPanel/Label_BonusValue") as IXUILabel;
        if (null == m_Label_Bonus)
        {
            Debug.Log("Anchor_Center/ClipPanel/Label_BonusValue is null!");
            m_Label_Bonus = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        m_Label_Bonus1 = GetUIObject("Anchor_Center/ClipPanel/Label_BonusValue1") as IXUILabel;
        if (null == m_Label_Bonus1)
        {
            Debug.Log("Anchor_Center/ClipPanel/Label_BonusValue1 is null!");
            m_Label_Bonus1 = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        // This label is looked up under Anchor_Bottom, whereas m_Button_Continue below comes from
        // Anchor_Center, so the two are not parent and child.
        m_Label_Continue = GetUIObject("Anchor_Bottom/Label_Continue") as IXUILabel;
        if (null == m_Label_Continue)
        {
            Debug.Log("Anchor_Bottom/Label_Continue is null!");
            m_Label_Continue = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        m_Button_Continue = GetUIObject("Anchor_Center/Button_Continue") as IXUIButton;
        if (null == m_Button_Continue)
        {
            Debug.Log("Anchor_Center/Button_Continue is null!");
            m_Button_Continue = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        m_Button_Gain = GetUIObject("Anchor_Center/Button_Gain") as IXUIButton;
        if (null == m_Button_Gain)
        {
            Debug.Log("Anchor_Center/Button_Gain is null!");
            m_Button_Gain = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        m_Button_AD = GetUIObject("Anchor_Center/Button_AD") as IXUIButton;
        if (null == m_Button_AD)
        {
            Debug.Log("Anchor_Center/Button_AD is null!");
            m_Button_AD = WidgetFactory.CreateWidget<IXUIButton>();			
        }
        // Label_Gain is a child of Button_Gain, so its path repeats the button's full path, and
        // renaming the button in the layout requires both strings to change.
        m_Label_Gain = GetUIObject("Anchor_Center/Button_Gain/Label_Gain") as IXUILabel;
        if (null == m_Label_Gain)
        {
            Debug.Log("Anchor_Center/Button_Gain/Label_Gain is null!");
            m_Label_Gain = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        m_Label_TotalCoin = GetUIObject("Anchor_Center/Label_TotalCoin") as IXUILabel;
        if (null == m_Label_TotalCoin)
        {
            Debug.Log("Anchor_Center/Label_TotalCoin is null!");
            m_Label_TotalCoin = WidgetFactory.CreateWidget<IXUILabel>();			
        }
        // Sprite_Rank is the only sprite bound here; every other field is a label or a button.
        m_Sprite_Rank = GetUIObject("Anchor_Center/Sprite_Rank") as IXUISprite;
        if (null == m_Sprite_Rank)
        {
            Debug.Log("Anchor_Center/Sprite_Rank is null!");
            m_Sprite_Rank = WidgetFactory.CreateWidget<IXUISprite>();			
        }
	}
	/// <summary>
	/// Declaration order differs from the order Init assigns these fields (m_Label_Gain is assigned
	/// before m_Label_TotalCoin but declared after), which has no effect because each is set by
	/// name.
	/// </summary>
	public IXUILabel m_Label_Result = null;
	public IXUILabel m_Label_Score = null;
	public IXUILabel m_Label_Rank = null;
	public IXUILabel m_Label_Kill = null;
	public IXUILabel m_Label_ScoreValue = null;
	public IXUILabel m_Label_RankValue = null;
	public IXUILabel m_Label_KillValue = null;
	public IXUILabel m_Label_Coin = null;
	public IXUILabel m_Label_Bonus = null;
	public IXUILabel m_Label_Bonus1 = null;
	public IXUILabel m_Label_Continue = null;
	public IXUIButton m_Button_Continue = null;
	public IXUIButton m_Button_Gain = null;
	public IXUIButton m_Button_AD = null;
	public IXUILabel m_Label_TotalCoin = null;
	public IXUILabel m_Label_Gain = null;
	public IXUISprite m_Sprite_Rank = null;
}
