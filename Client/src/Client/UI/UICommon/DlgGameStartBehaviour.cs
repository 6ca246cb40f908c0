/*
 * Binds the start dialog's widgets to typed fields in Init. Each field is looked up by its path
 * with GetUIObject and cast with as, so a missing object and an object of another widget type both
 * yield null. On null, the path is logged with Debug.Log and the field gets a widget of the same
 * interface type from WidgetFactory.CreateWidget. Paths are grouped under anchor objects, and
 * nested segments reach children of buttons and of the name input. The lookups do not depend on
 * one another, and base.Init runs before any of them.
 */
using Client.UI.UICommon;
using UILib.Export;
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI.UICommon {
	/// <summary>
	/// Every widget field is public and initialised to null. In the shown code only Init assigns
	/// them, so any use before Init sees null.
	/// </summary>
	public class DlgGameStartBehaviour : DlgBehaviourBase
	{
		/// <summary>
		/// The three background fields are typed IXUIPicture, while the other image fields are
		/// IXUISprite. The as cast in Init must match an interface the object implements, or the
		/// field falls back.
		/// </summary>
		public IXUIPicture m_Sprite_Bg1 = null;
		public IXUIPicture m_Sprite_Bg2 = null;
		public IXUIPicture m_Sprite_Bg3 = null;
		public IXUIButton m_Button_RandomName = null;
		/// <summary>
		/// Name entry field. Label_UserName is looked up through this input's path, so the two are
		/// tied in the layout.
		/// </summary>
		public IXUIInput m_Input_Name = null;
		public IXUILabel m_Label_UserName = null;
		public IXUIButton m_Button_StartPlay = null;
		public IXUISprite m_Sprite_Play = null;
		public IXUISprite m_Sprite_Lock = null;
		/// <summary>
		/// The scroll bar and the list sit under Anchor_Center beside the two switch buttons. Init
		/// only fetches them and does not connect them to one another.
		/// </summary>
		public IXUIScrollBar m_Scroll_Bar_Level = null;
		public IXUIList m_List_Level = null;
		public IXUIButton m_Button_LeftSwitch = null;
		public IXUIButton m_Button_RightSwitch = null;
		public IXUISprite m_Sprite_LockTips = null;
		public IXUILabel m_Label_Locked = null;
		public IXUILabel m_Label_BestScore = null;
		public IXUILabel m_Label_BestKill = null;
		public IXUILabel m_Label_BestScoreValue = null;
		public IXUILabel m_Label_BestKillValue = null;
		public IXUIButton m_Button_fankui = null;
		public IXUIButton m_Button_fblike = null;
		public IXUIButton m_Button_config = null;
		public IXUISprite m_Sprite_ConfigBg = null;
		/// <summary>
		/// The two language buttons each own a label, found by extending the button's path with the
		/// label's name.
		/// </summary>
		public IXUIButton m_Button_ConfigChinese = null;
		public IXUILabel m_Label_Chinese = null;
		public IXUIButton m_Button_ConfigEnglish = null;
		public IXUILabel m_Label_English = null;
		public IXUISprite m_Sprite_ConfigArrow = null;
		public IXUIButton m_Button_GoShop = null;
		/// <summary>
		/// Three logo sprites under Anchor_TopLeft. The names are used exactly as they appear in
		/// the lookup strings, including Sprite_logoChineset.
		/// </summary>
		public IXUISprite m_Sprite_logoEnglish = null;
		public IXUISprite m_Sprite_logoChinese = null;
		public IXUISprite m_Sprite_logoChineset = null;
		public IXUIButton m_Button_AddCoin = null;
		public IXUILabel m_Label_FreeCoin = null;
		public IXUILabel m_Label_Coin = null;
		/// <summary>
		/// The free-coin button is the parent of six fields: the three labels and two sprites that
		/// follow, plus Label_NextInFreeCoin. Each is found by a path beginning with this button's
		/// path.
		/// </summary>
		public IXUIButton m_Button_FreeCoin = null;
		public IXUILabel m_Label_CanReceive = null;
		public IXUILabel m_Label_Tomorrow = null;
		public IXUISprite m_Sprite_CanReceive = null;
		public IXUILabel m_Label_FreeCoinTime = null;
		public IXUISprite m_Sprite_NoReceive = null;
		public IXUILabel m_Label_NextInFreeCoin = null;
		public IXUILabel m_Label_HealthAdvice = null;

		public override void Init()
		{
			base.Init();
			// Background paths have no anchor segment, unlike every other lookup in this method.
			this.m_Sprite_Bg1 = GetUIObject("Sprite_Bg1") as IXUIPicture;
			if (m_Sprite_Bg1 == null)
			   {
				// A null result is logged with Debug.Log rather than as an error, and the field
				// gets a widget created by WidgetFactory instead of one found in the dialog. The
				// same check and fallback follow every lookup below, each logging its own full
				// path.
				UnityEngine.Debug.Log("Sprite_Bg1 is null!");
				this.m_Sprite_Bg1 = WidgetFactory.CreateWidget<IXUIPicture>();
				}
			this.m_Sprite_Bg2 = GetUIObject("Sprite_Bg2") as IXUIPicture;
			if (m_Sprite_Bg2 == null)
			   {
				UnityEngine.Debug.Log("Sprite_Bg2 is null!");
				this.m_Sprite_Bg2 = WidgetFactory.CreateWidget<IXUIPicture>();
				}
			this.m_Sprite_Bg3 = GetUIObject("Sprite_Bg3") as IXUIPicture;
			if (m_Sprite_Bg3 == null)
			   {
				UnityEngine.Debug.Log("Sprite_Bg3 is null!");
				this.m_Sprite_Bg3 = WidgetFactory.CreateWidget<IXUIPicture>();
				}
			// Lookups under Anchor_CenterFrist: the random-name button, the name input and the
			// start button with its sprites. Each segment must equal the object's name in the
			// layout character for character.
			this.m_Button_RandomName = GetUIObject("Anchor_CenterFrist/Button_RandomName") as IXUIButton;
			if (m_Button_RandomName == null)
			   {
				UnityEngine.Debug.Log("Anchor_CenterFrist/Button_RandomName is null!");
				this.m_Button_RandomName = WidgetFactory.CreateWidget<IXUIButton>();
				}
			this.m_Input_Name = GetUIObject("Anchor_CenterFrist/Input_Name") as IXUIInput;
			if (m_Input_Name == null)
			   {
				UnityEngine.Debug.Log("Anchor_CenterFrist/Input_Name is null!");
				this.m_Input_Name = WidgetFactory.CreateWidget<IXUIInput>();
				}
			// Three-segment path: anchor, then input, then label. Renaming or moving any one of
			// the three makes this lookup fall back.
			this.m_Label_UserName = GetUIObject("Anchor_CenterFrist/Input_Name/Label_UserName") as IXUILabel;
			if (m_Label_UserName == null)
			   {
				UnityEngine.Debug.Log("Anchor_CenterFrist/Input_Name/Label_UserName is null!");
				this.m_Label_UserName = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Button_StartPlay = GetUIObject("Anchor_CenterFrist/Button_StartPlay") as IXUIButton;
			if (m_Button_StartPlay == null)
			   {
				UnityEngine.Debug.Log("Anchor_CenterFrist/Button_StartPlay is null!");
				this.m_Button_StartPlay = WidgetFactory.CreateWidget<IXUIButton>();
				}
			// The play and lock sprites are both children of the start button, found by appending
			// their names to its path.
			this.m_Sprite_Play = GetUIObject("Anchor_CenterFrist/Button_StartPlay/Sprite_Play") as IXUISprite;
			if (m_Sprite_Play == null)
			   {
				UnityEngine.Debug.Log("Anchor_CenterFrist/Button_StartPlay/Sprite_Play is null!");
				this.m_Sprite_Play = WidgetFactory.CreateWidget<IXUISprite>();
				}
			this.m_Sprite_Lock = GetUIObject("Anchor_CenterFrist/Button_StartPlay/Sprite_Lock") as IXUISprite;
			if (m_Sprite_Lock == null)
			   {
				UnityEngine.Debug.Log("Anchor_CenterFrist/Button_StartPlay/Sprite_Lock is null!");
				this.m_Sprite_Lock = WidgetFactory.CreateWidget<IXUISprite>();
				}
			// Lookups under Anchor_Center: the level scroll bar and list, the switch buttons, the
			// lock tip sprite and the locked label.
			this.m_Scroll_Bar_Level = GetUIObject("Anchor_Center/Scroll_Bar_Level") as IXUIScrollBar;
			if (m_Scroll_Bar_Level == null)
			   {
				UnityEngine.Debug.Log("Anchor_Center/Scroll_Bar_Level is null!");
				this.m_Scroll_Bar_Level = WidgetFactory.CreateWidget<IXUIScrollBar>();
				}
			this.m_List_Level = GetUIObject("Anchor_Center/List_Level") as IXUIList;
			if (m_List_Level == null)
			   {
				UnityEngine.Debug.Log("Anchor_Center/List_Level is null!");
				this.m_List_Level = WidgetFactory.CreateWidget<IXUIList>();
				}
			this.m_Button_LeftSwitch = GetUIObject("Anchor_Center/Button_LeftSwitch") as IXUIButton;
			if (m_Button_LeftSwitch == null)
			   {
				UnityEngine.Debug.Log("Anchor_Center/Button_LeftSwitch is null!");
				this.m_Button_LeftSwitch = WidgetFactory.CreateWidget<IXUIButton>();
				}
			this.m_Button_RightSwitch = GetUIObject("Anchor_Center/Button_RightSwitch") as IXUIButton;
			if (m_Button_RightSwitch == null)
			   {
				UnityEngine.Debug.Log("Anchor_Center/Button_RightSwitch is null!");
				this.m_Button_RightSwitch = WidgetFactory.CreateWidget<IXUIButton>();
				}
			this.m_Sprite_LockTips = GetUIObject("Anchor_Center/Sprite_LockTips") as IXUISprite;
			if (m_Sprite_LockTips == null)
			   {
				UnityEngine.Debug.Log("Anchor_Center/Sprite_LockTips is null!");
				this.m_Sprite_LockTips = WidgetFactory.CreateWidget<IXUISprite>();
				}
			this.m_Label_Locked = GetUIObject("Anchor_Center/Label_Locked") as IXUILabel;
			if (m_Label_Locked == null)
			   {
				UnityEngine.Debug.Log("Anchor_Center/Label_Locked is null!");
				this.m_Label_Locked = WidgetFactory.CreateWidget<IXUILabel>();
				}
			// Anchor_BottomLeft is the largest group. It holds the best score and kill labels with
			// their value labels, three buttons, and the language config controls that follow.
			this.m_Label_BestScore = GetUIObject("Anchor_BottomLeft/Label_BestScore") as IXUILabel;
			if (m_Label_BestScore == null)
			   {
				UnityEngine.Debug.Log("Anchor_BottomLeft/Label_BestScore is null!");
				this.m_Label_BestScore = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Label_BestKill = GetUIObject("Anchor_BottomLeft/Label_BestKill") as IXUILabel;
			if (m_Label_BestKill == null)
			   {
				UnityEngine.Debug.Log("Anchor_BottomLeft/Label_BestKill is null!");
				this.m_Label_BestKill = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Label_BestScoreValue = GetUIObject("Anchor_BottomLeft/Label_BestScoreValue") as IXUILabel;
			if (m_Label_BestScoreValue == null)
			   {
				UnityEngine.Debug.Log("Anchor_BottomLeft/Label_BestScoreValue is null!");
				this.m_Label_BestScoreValue = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Label_BestKillValue = GetUIObject("Anchor_BottomLeft/Label_BestKillValue") as IXUILabel;
			if (m_Label_BestKillValue == null)
			   {
				UnityEngine.Debug.Log("Anchor_BottomLeft/Label_BestKillValue is null!");
				this.m_Label_BestKillValue = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Button_fankui = GetUIObject("Anchor_BottomLeft/Button_fankui") as IXUIButton;
			if (m_Button_fankui == null)
			   {
				UnityEngine.Debug.Log("Anchor_BottomLeft/Button_fankui is null!");
				this.m_Button_fankui = WidgetFactory.CreateWidget<IXUIButton>();
				}
			this.m_Button_fblike = GetUIObject("Anchor_BottomLeft/Button_fblike") as IXUIButton;
			if (m_Button_fblike == null)
			   {
				UnityEngine.Debug.Log("Anchor_BottomLeft/Button_fblike is null!");
				this.m_Button_fblike = WidgetFactory.CreateWidget<IXUIButton>();
				}
			this.m_Button_config = GetUIObject("Anchor_BottomLeft/Button_config") as IXUIButton;
			if (m_Button_config == null)
			   {
				UnityEngine.Debug.Log("Anchor_BottomLeft/Button_config is null!");
				this.m_Button_config = WidgetFactory.CreateWidget<IXUIButton>();
				}
			// Config controls: a background sprite, two language buttons with nested labels, and
			// an arrow sprite, all directly or indirectly under Anchor_BottomLeft.
			this.m_Sprite_ConfigBg = GetUIObject("Anchor_BottomLeft/Sprite_ConfigBg") as IXUISprite;
			if (m_Sprite_ConfigBg == null)
			   {
				UnityEngine.Debug.Log("Anchor_BottomLeft/Sprite_ConfigBg is null!");
				this.m_Sprite_ConfigBg = WidgetFactory.CreateWidget<IXUISprite>();
				}
			this.m_Button_ConfigChinese = GetUIObject("Anchor_BottomLeft/Button_ConfigChinese") as IXUIButton;
			if (m_Button_ConfigChinese == null)
			   {
				UnityEngine.Debug.Log("Anchor_BottomLeft/Button_ConfigChinese is null!");
				this.m_Button_ConfigChinese = WidgetFactory.CreateWidget<IXUIButton>();
				}
			// The label is a child of Button_ConfigChinese. The field name matches
			// DlgConfigBehaviour's, but the path here runs through this dialog's anchor.
			this.m_Label_Chinese = GetUIObject("Anchor_BottomLeft/Button_ConfigChinese/Label_Chinese") as IXUILabel;
			if (m_Label_Chinese == null)
			   {
				UnityEngine.Debug.Log("Anchor_BottomLeft/Button_ConfigChinese/Label_Chinese is null!");
				this.m_Label_Chinese = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Button_ConfigEnglish = GetUIObject("Anchor_BottomLeft/Button_ConfigEnglish") as IXUIButton;
			if (m_Button_ConfigEnglish == null)
			   {
				UnityEngine.Debug.Log("Anchor_BottomLeft/Button_ConfigEnglish is null!");
				this.m_Button_ConfigEnglish = WidgetFactory.CreateWidget<IXUIButton>();
				}
			this.m_Label_English = GetUIObject("Anchor_BottomLeft/Button_ConfigEnglish/Label_English") as IXUILabel;
			if (m_Label_English == null)
			   {
				UnityEngine.Debug.Log("Anchor_BottomLeft/Button_ConfigEnglish/Label_English is null!");
				this.m_Label_English = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Sprite_ConfigArrow = GetUIObject("Anchor_BottomLeft/Sprite_ConfigArrow") as IXUISprite;
			if (m_Sprite_ConfigArrow == null)
			   {
				UnityEngine.Debug.Log("Anchor_BottomLeft/Sprite_ConfigArrow is null!");
				this.m_Sprite_ConfigArrow = WidgetFactory.CreateWidget<IXUISprite>();
				}
			// Button_GoShop is the only widget looked up under Anchor_BottomRight.
			this.m_Button_GoShop = GetUIObject("Anchor_BottomRight/Button_GoShop") as IXUIButton;
			if (m_Button_GoShop == null)
			   {
				UnityEngine.Debug.Log("Anchor_BottomRight/Button_GoShop is null!");
				this.m_Button_GoShop = WidgetFactory.CreateWidget<IXUIButton>();
				}
			this.m_Sprite_logoEnglish = GetUIObject("Anchor_TopLeft/Sprite_logoEnglish") as IXUISprite;
			if (m_Sprite_logoEnglish == null)
			   {
				UnityEngine.Debug.Log("Anchor_TopLeft/Sprite_logoEnglish is null!");
				this.m_Sprite_logoEnglish = WidgetFactory.CreateWidget<IXUISprite>();
				}
			this.m_Sprite_logoChinese = GetUIObject("Anchor_TopLeft/Sprite_logoChinese") as IXUISprite;
			if (m_Sprite_logoChinese == null)
			   {
				UnityEngine.Debug.Log("Anchor_TopLeft/Sprite_logoChinese is null!");
				this.m_Sprite_logoChinese = WidgetFactory.CreateWidget<IXUISprite>();
				}
			this.m_Sprite_logoChineset = GetUIObject("Anchor_TopLeft/Sprite_logoChineset") as IXUISprite;
			if (m_Sprite_logoChineset == null)
			   {
				UnityEngine.Debug.Log("Anchor_TopLeft/Sprite_logoChineset is null!");
				this.m_Sprite_logoChineset = WidgetFactory.CreateWidget<IXUISprite>();
				}
			// Lookups under Anchor_TopRight: the add-coin button with its label, the coin label,
			// and the free-coin button with its children.
			this.m_Button_AddCoin = GetUIObject("Anchor_TopRight/Button_AddCoin") as IXUIButton;
			if (m_Button_AddCoin == null)
			   {
				UnityEngine.Debug.Log("Anchor_TopRight/Button_AddCoin is null!");
				this.m_Button_AddCoin = WidgetFactory.CreateWidget<IXUIButton>();
				}
			// This label is nested under the add-coin button, not the free-coin button, despite
			// sharing "FreeCoin" in its name.
			this.m_Label_FreeCoin = GetUIObject("Anchor_TopRight/Button_AddCoin/Label_FreeCoin") as IXUILabel;
			if (m_Label_FreeCoin == null)
			   {
				UnityEngine.Debug.Log("Anchor_TopRight/Button_AddCoin/Label_FreeCoin is null!");
				this.m_Label_FreeCoin = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Label_Coin = GetUIObject("Anchor_TopRight/Label_Coin") as IXUILabel;
			if (m_Label_Coin == null)
			   {
				UnityEngine.Debug.Log("Anchor_TopRight/Label_Coin is null!");
				this.m_Label_Coin = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Button_FreeCoin = GetUIObject("Anchor_TopRight/Button_FreeCoin") as IXUIButton;
			if (m_Button_FreeCoin == null)
			   {
				UnityEngine.Debug.Log("Anchor_TopRight/Button_FreeCoin is null!");
				this.m_Button_FreeCoin = WidgetFactory.CreateWidget<IXUIButton>();
				}
			this.m_Label_CanReceive = GetUIObject("Anchor_TopRight/Button_FreeCoin/Label_CanReceive") as IXUILabel;
			if (m_Label_CanReceive == null)
			   {
				UnityEngine.Debug.Log("Anchor_TopRight/Button_FreeCoin/Label_CanReceive is null!");
				this.m_Label_CanReceive = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Label_Tomorrow = GetUIObject("Anchor_TopRight/Button_FreeCoin/Label_Tomorrow") as IXUILabel;
			if (m_Label_Tomorrow == null)
			   {
				UnityEngine.Debug.Log("Anchor_TopRight/Button_FreeCoin/Label_Tomorrow is null!");
				this.m_Label_Tomorrow = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Sprite_CanReceive = GetUIObject("Anchor_TopRight/Button_FreeCoin/Sprite_CanReceive") as IXUISprite;
			if (m_Sprite_CanReceive == null)
			   {
				UnityEngine.Debug.Log("Anchor_TopRight/Button_FreeCoin/Sprite_CanReceive is null!");
				this.m_Sprite_CanReceive = WidgetFactory.CreateWidget<IXUISprite>();
				}
			this.m_Label_FreeCoinTime = GetUIObject("Anchor_TopRight/Button_FreeCoin/Label_FreeCoinTime") as IXUILabel;
			if (m_Label_FreeCoinTime == null)
			   {
				UnityEngine.Debug.Log("Anchor_TopRight/Button_FreeCoin/Label_FreeCoinTime is null!");
				this.m_Label_FreeCoinTime = WidgetFactory.CreateWidget<IXUILabel>();
				}
			this.m_Sprite_NoReceive = GetUIObject("Anchor_TopRight/Button_FreeCoin/Sprite_NoReceive") as IXUISprite;
			if (m_Sprite_NoReceive == null)
			   {
				UnityEngine.Debug.Log("Anchor_TopRight/Button_FreeCoin/Sprite_NoReceive is null!");
				this.m_Sprite_NoReceive = WidgetFactory.CreateWidget<IXUISprite>();
				}
			this.m_Label_NextInFreeCoin = GetUIObject("Anchor_TopRight/Button_FreeCoin/Label_NextInFreeCoin") as IXUILabel;
			if (m_Label_NextInFreeCoin == null)
			   {
				UnityEngine.Debug.Log("Anchor_TopRight/Button_FreeCoin/Label_NextInFreeCoin is null!");
				this.m_Label_NextInFreeCoin = WidgetFactory.CreateWidget<IXUILabel>();
				}
			// This is the last lookup and the only one under Anchor_Bottom. Adding a widget means
			// adding a field, a lookup with its fallback here, and an object at the matching path.
			this.m_Label_HealthAdvice = GetUIObject("Anchor_Bottom/Label_HealthAdvice") as IXUILabel;
			if (m_Label_HealthAdvice == null)
			   {
				UnityEngine.Debug.Log("Anchor_Bottom/Label_HealthAdvice is null!");
				this.m_Label_HealthAdvice = WidgetFactory.CreateWidget<IXUILabel>();
				}
		}
	}
}
