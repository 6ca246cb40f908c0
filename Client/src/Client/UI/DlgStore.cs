/*
 * Runs the store screen. On Init it creates one list entry per store item and indexes each entry
 * by item id and by its deal button. Later refreshes only hide, show and reposition those same
 * entries for the chosen category tab. Tab handlers call RefreshItems and then restyle the tabs,
 * and OnRefresh replays the last tab held in m_nowShowCounter. A deal button click records the
 * item as CurrentItem before DlgStoreModel is loaded. After a purchase or equip, that dialog calls
 * RefreshCoins and RefreshItemStatus here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Client.UI.UICommon;
using Client.GameMain;
using Client.Data.User;
using norleTia.Platform;

namespace Client.UI
{
	public class DlgStore : DlgBase<DlgStore, DlgStoreBehaviour>
	{
		/// <summary>
		/// Category last passed to RefreshItems; tab handlers compare against it to ignore a click
		/// on the tab already shown, and OnRefresh redisplays it.
		/// </summary>
		private commoditycounter m_nowShowCounter = commoditycounter.All;
		private List<DlgStoreItem> m_showItemList = new List<DlgStoreItem> ();
		/// <summary>
		/// Entry for each item id, filled once by InitAllItems; RefreshItems and RefreshItemStatus
		/// look entries up here, so every id they get from DlgStoreData must already be a key or
		/// the lookup throws.
		/// </summary>
		private Dictionary<string,IXUIListItem> m_showItemDic = new Dictionary<string, IXUIListItem>();
		/// <summary>
		/// Maps each entry's deal button to its item so the single shared OnDealButtonClick handler
		/// knows which item was clicked.
		/// </summary>
		private Dictionary<IXUIButton, DlgStoreItem>m_buttonDic = new Dictionary<IXUIButton, DlgStoreItem>();
		private Color colorDark = new Color(39f/255f,107/255f,152f/255f);

		/// <summary>
		/// Set by OnDealButtonClick and read by DlgStoreModel through CurrentItem; it stays null
		/// until a deal button has been clicked.
		/// </summary>
		private DlgStoreItem currentItem;
		public DlgStoreItem CurrentItem {
			get {
				return currentItem;
			}
		}

        #region override

        public override string fileName
        {
            get { return "DlgStore"; }
        }

		/// <summary>
		/// Both dictionaries are cleared before InitAllItems because Dictionary.Add throws on a
		/// duplicate key, which a second Init would otherwise hit. m_showItemList is emptied
		/// afterwards and refilled by the next RefreshItems call.
		/// </summary>
		public override void Init()
		{
			if(m_showItemList == null)
				m_showItemList = new List<DlgStoreItem>();
				
			m_buttonDic.Clear ();
			m_showItemDic.Clear ();
			InitAllItems ();
			m_showItemList.Clear ();
			m_nowShowCounter = commoditycounter.All;
		}

        public override void Reset()
		{
        }

        public override void RegisterEvent()
		{
			uiBehaviour.m_Button_AllSkin.RegisterClickEventHandler(Button_AllSkinHandler);
			uiBehaviour.m_Button_StoneSkin.RegisterClickEventHandler(Button_StoneSkinHandler);
			uiBehaviour.m_Button_ClipperSkin.RegisterClickEventHandler(Button_ClipperSkinHandler);
			uiBehaviour.m_Button_ClothSkin.RegisterClickEventHandler(Button_ClothSkinHandler);
			uiBehaviour.m_Button_Quit.RegisterClickEventHandler(Button_QuitHandler);
			uiBehaviour.m_Button_Gain.RegisterClickEventHandler (Button_GainHandler);
        }

		/// <summary>
		/// Picks the free-coin label by language, applies the tablet layout, fills the coin count,
		/// shows the ad button only when a reward video is ready, then displays every category.
		/// </summary>
		protected override void OnShow(){
			base.OnShow ();
			if (IsChineseContext ()) {
				uiBehaviour.m_Label_FreeCoinCn.SetVisible (true);
				uiBehaviour.m_Label_FreeCoinEn.SetVisible (false);
			} else {
				uiBehaviour.m_Label_FreeCoinCn.SetVisible (false);
				uiBehaviour.m_Label_FreeCoinEn.SetVisible (true);
			}
			// The tablet layout is also applied when running in the macOS editor.
			if (ScreenHelper.singleton.IsIpad () || Application.platform == RuntimePlatform.OSXEditor) {
				AdapterIpad ();
			}
			uiBehaviour.m_Label_AllSkin.SetText (LanguageManager.singleton.GetLabelById(81));
			uiBehaviour.m_Label_TicketsCount.SetText (UserDataCenter.singleton.BaseData.coin.ToString());
			if (PluginToolWrapper.singleton.HeyzapSDK_IsRewardVideoAdReady ())
				uiBehaviour.m_Button_Gain.SetVisible (true);
			else {
				uiBehaviour.m_Button_Gain.SetVisible (false);
			}
			// This resets the shown category to All but leaves the tab sprites as they were.
			RefreshItems (commoditycounter.All);
		}

		protected override void OnRefresh(){
			base.OnRefresh ();
			RefreshItems (m_nowShowCounter);
		}
		#endregion

		/// <summary>
		/// Only opens the ad prompt set to the store's free-reward type; no coins change here.
		/// </summary>
		private bool Button_GainHandler(IXUIObject uiObject){
			DlgADTips.singleton.SetType (Common.RewardVideoType.storeForFree);
			DlgADTips.singleton.SetVisible (true);
			return true;
		}

		/// <summary>
		/// Every tab handler follows the same order: return early if its category is already shown,
		/// refill the list, reset all tabs to the unselected look, then mark this tab and scroll
		/// back to the top. The All tab tints its label while the other tabs tint their icon
		/// sprites.
		/// </summary>
		private bool Button_AllSkinHandler(IXUIObject uiObject){
			if (m_nowShowCounter == commoditycounter.All)
				return true;
			RefreshItems (commoditycounter.All);
            SetButtonStatus ();
			uiBehaviour.m_Sprite_AllSkin.SetSprite ("biaoqian1");
			uiBehaviour.m_Label_AllSkin.Color = colorDark;
			uiBehaviour.m_ScrollBar.value = 0;
			return true;
		}
		private bool Button_StoneSkinHandler(IXUIObject uiObject){
			if (m_nowShowCounter == commoditycounter.Stone)
				return true;
            RefreshItems(commoditycounter.Stone);
            SetButtonStatus ();
			uiBehaviour.m_Sprite_StoneSkin.SetSprite ("biaoqian1");
			uiBehaviour.m_Sprite_StoneIcon.Color = colorDark;
			uiBehaviour.m_ScrollBar.value = 0;
			return true;
		}
		private bool Button_ClipperSkinHandler(IXUIObject uiObject){
			if (m_nowShowCounter == commoditycounter.Clipper)
				return true;
            RefreshItems(commoditycounter.Clipper);
            SetButtonStatus ();
			uiBehaviour.m_Sprite_ClipperSkin.SetSprite ("biaoqian1");
			uiBehaviour.m_Sprite_ClipperIcon.Color = colorDark;
			uiBehaviour.m_ScrollBar.value = 0;
			return true;
		}
		private bool Button_ClothSkinHandler(IXUIObject uiObject){
			if (m_nowShowCounter == commoditycounter.Cloth)
				return true;
            RefreshItems(commoditycounter.Cloth);
            SetButtonStatus ();
			uiBehaviour.m_Sprite_ClothSkin.SetSprite ("biaoqian1");
			uiBehaviour.m_Sprite_ClothIcon.Color = colorDark;
			uiBehaviour.m_ScrollBar.value = 0;
			return true;
		}

		/// <summary>
		/// Hides and unloads the store before showing the start screen.
		/// </summary>
		private bool Button_QuitHandler(IXUIObject uiObject)
		{
			SetVisible(false);
			UnLoad ();	
			DlgGameStart.singleton.SetVisible (true);
			return true;
			
		}
		/// <summary>
		/// The cast relies on the sender being one of the deal buttons registered in InitAllItems,
		/// since only those are keys of m_buttonDic. currentItem is set before DlgStoreModel is
		/// loaded and shown because that dialog reads CurrentItem to build its model and labels.
		/// </summary>
		private bool OnDealButtonClick(IXUIObject uiObject){
			IXUIButton button = uiObject as IXUIButton;
			currentItem = m_buttonDic [button];
			DlgStoreModel.singleton.Load ();
			DlgStoreModel.singleton.SetVisible (true);
			return true;
		}
		/// <summary>
		/// Puts all four tabs in the unselected sprite with a white tint, so the caller only has to
		/// highlight the chosen one.
		/// </summary>
		private void SetButtonStatus(){
			uiBehaviour.m_Sprite_AllSkin.SetSprite ("biaoqian2");
			uiBehaviour.m_Sprite_StoneSkin.SetSprite ("biaoqian2");
			uiBehaviour.m_Sprite_ClipperSkin.SetSprite ("biaoqian2");
			uiBehaviour.m_Sprite_ClothSkin.SetSprite ("biaoqian2");
			uiBehaviour.m_Label_AllSkin.Color = Color.white;
			uiBehaviour.m_Sprite_StoneIcon.Color = Color.white;
			uiBehaviour.m_Sprite_ClipperIcon.Color = Color.white;
			uiBehaviour.m_Sprite_ClothIcon.Color = Color.white;
		}

		/// <summary>
		/// Builds the entries once for every item; afterwards they are only hidden, shown and
		/// re-placed by RefreshItems.
		/// </summary>
		private void InitAllItems(){
			m_showItemList = DlgStoreData.GetStoreUIItemList(commoditycounter.All);
			// Three-column grid: offset steps through -360, -10 and 340, then passes 340 and wraps
			// to -360, while i / 3 picks the row, each 240 units below y 70. For example, item 4
			// lands at (-10, -170).
			int offset = -360;
			for (int i = 0; i < m_showItemList.Count; i++) {
				DlgStoreItem thisItem = m_showItemList [i];
				IXUIListItem item = uiBehaviour.m_List_Info.AddListItem();
				SetItemStatus (thisItem, item);
				IXUISprite icon = item.GetUIObject ("Sprite_Icon")as IXUISprite;
				icon.SetSprite (thisItem.icon);
				IXUILabel name = item.GetUIObject ("Label_Name")as IXUILabel;
				name.SetText (LanguageManager.singleton.GetLabelByDesc("Skin" + thisItem.id));
				IXUIButton dealbtn = item.GetUIObject ("Button_Deal")as IXUIButton;
				m_buttonDic.Add (dealbtn, thisItem);
				dealbtn.RegisterClickEventHandler (OnDealButtonClick);
				item.CachedTransform.localPosition = new Vector3 (offset, i / 3 * -240 + 70, 0);
				offset+=350;
				if (offset > 340)
					offset = -360;

				m_showItemDic.Add (thisItem.id, item);
			}
		}
		/// <summary>
		/// Sets the deal label from btnstate: the price for a priced Purchase, label 82 for a free
		/// one, and labels 83 and 84 for Wear and UnWear; any other state leaves the text
		/// unchanged. The coin sprite shows only for a priced Purchase, so useamount 50 shows "50"
		/// with the coin and useamount 0 hides it.
		/// </summary>
		private void SetItemStatus(DlgStoreItem thisItem, IXUIListItem uiItem){
			IXUILabel label = uiItem.GetUIObject ("Label_Deal")as IXUILabel;
			IXUISprite sprite = uiItem.GetUIObject ("Sprite_Coin") as IXUISprite;
			switch (thisItem.btnstate) {
			case (int)StoreBtnState.Purchase:
				if (thisItem.useamount != 0)
					label.SetText (thisItem.useamount.ToString ());
				else
					label.SetText (LanguageManager.singleton.GetLabelById (82));
				break;
			case (int)StoreBtnState.Wear:
				label.SetText (LanguageManager.singleton.GetLabelById (83));
				break;
			case (int)StoreBtnState.UnWear:
				label.SetText (LanguageManager.singleton.GetLabelById (84));
				break;
			}
			if (thisItem.btnstate != (int)StoreBtnState.Purchase || (thisItem.btnstate == (int)StoreBtnState.Purchase && thisItem.useamount == 0)){
				sprite.SetVisible (false);
			} else {
				sprite.SetVisible (true);
			}
		}

		/// <summary>
		/// Reuses the entries built by InitAllItems. Everything is hidden first, then only the
		/// category's items are shown and packed into the three-column grid by their position in
		/// the filtered list. For example, the third Stone item sits at (340, 70) whatever its
		/// index under All.
		/// </summary>
		private void RefreshItems (commoditycounter counter){
			if (m_showItemList == null)
				return;
			m_showItemList.Clear ();
			// The counter is recorded before the empty-list return, so OnRefresh still replays
			// this category when it has no items.
			m_nowShowCounter = counter;
			ClearItem ();
			switch (counter) {
			case commoditycounter.All:
				m_showItemList = DlgStoreData.GetStoreUIItemList(commoditycounter.All);
				break;
			case commoditycounter.Stone:
				m_showItemList = DlgStoreData.GetStoreUIItemList(commoditycounter.Stone);
				break;
			case commoditycounter.Clipper:
				m_showItemList = DlgStoreData.GetStoreUIItemList(commoditycounter.Clipper);
				break;
			case commoditycounter.Cloth:
				m_showItemList = DlgStoreData.GetStoreUIItemList(commoditycounter.Cloth);
				break;
			case commoditycounter.FX:
				m_showItemList = DlgStoreData.GetStoreUIItemList(commoditycounter.FX);
				break;
			default:
				m_showItemList.Clear ();
				break;
			}
			// With no items, every entry stays hidden and the list's Refresh is not called.
			if (m_showItemList.Count == 0)
				return;
			int offset = -360;
			for (int i = 0; i < m_showItemList.Count; i++) {
				IXUIListItem item = m_showItemDic [m_showItemList [i].id];
				// On tablets and in the macOS editor, entries are shrunk to 0.8 scale and the list
				// is resized after layout.
				if (ScreenHelper.singleton.IsIpad () || Application.platform == RuntimePlatform.OSXEditor) {
					item.CachedTransform.localScale = new Vector3 (0.8f, 0.8f, 1f);
				}
				item.SetVisible (true);
				item.CachedTransform.localPosition = new Vector3 (offset, i / 3 * -240 + 70, 0);
				offset+=350;
				if (offset > 340)
					offset = -360;
			}
			if (ScreenHelper.singleton.IsIpad () || Application.platform == RuntimePlatform.OSXEditor) {
				uiBehaviour.m_List_Info.SetSize (280, 210);
			}
			uiBehaviour.m_List_Info.Refresh ();
		}
			

		/// <summary>
		/// True for the simplified, traditional and generic Chinese values of the configured
		/// language; every other language gets the English label.
		/// </summary>
		private bool IsChineseContext(){
			bool isChinese = false;
			switch (LanguageManager.singleton.configLanguage) {
			case SystemLanguage.ChineseSimplified:
				isChinese = true;
				break;
			case SystemLanguage.ChineseTraditional:
				isChinese = true;
				break;
			case SystemLanguage.Chinese:
				isChinese = true;
				break;
			default:
				isChinese = false;
				break;
			}
			return isChinese;
		}
		/// <summary>
		/// Called by DlgStoreModel after a purchase so the count matches the deducted coins
		/// straight away.
		/// </summary>
		public void RefreshCoins(){
			uiBehaviour.m_Label_TicketsCount.SetText (UserDataCenter.singleton.BaseData.coin.ToString());
		}
		/// <summary>
		/// Counts the label up by 10 every 0.05 s after the delay. With current 95 and target 120
		/// it shows 105, 115, 120, stopping at the target.
		/// </summary>
		public IEnumerator DelayRefreshCoins(float delayTime, int current, int target){
			// Ad button visibility is updated immediately, before the delayed count-up; nothing in
			// the method runs until it is driven as a coroutine.
			if (PluginToolWrapper.singleton.HeyzapSDK_IsRewardVideoAdReady ())
				uiBehaviour.m_Button_Gain.SetVisible (true);
			else {
				uiBehaviour.m_Button_Gain.SetVisible (false);
			}
			yield return new WaitForSeconds(delayTime);//延时
			while (current < target) {
				current = Mathf.Min(current + 10, target);
				uiBehaviour.m_Label_TicketsCount.SetText (current.ToString());
				yield return new WaitForSeconds(0.05f);//延时
			}
		} 
		/// <summary>
		/// Re-applies labels and coin sprites to every entry, shown or hidden, using freshly
		/// fetched data for all items; visibility, layout and the current tab are left alone.
		/// </summary>
		public void RefreshItemStatus(){
			m_showItemList = DlgStoreData.GetStoreUIItemList(commoditycounter.All);
			for (int i = 0; i < m_showItemList.Count; i++) {
				DlgStoreItem thisItem = m_showItemList [i];
				SetItemStatus (thisItem, m_showItemDic[thisItem.id]);
			}
		}
		/// <summary>
		/// Hides every entry in the list, not just those in m_showItemList.
		/// </summary>
		private void ClearItem(){
			for (int i = 0; i < uiBehaviour.m_List_Info.Count; i++) {
				uiBehaviour.m_List_Info.GetItemByIndex (i).SetVisible (false);
			}
		}
		/// <summary>
		/// Shrinks the four tabs to 0.6 scale and moves them to fixed tablet positions.
		/// </summary>
		private void AdapterIpad(){
			uiBehaviour.m_Button_AllSkin.CachedTransform.localScale = new Vector3 (0.6f, 0.6f, 0.9f);
			uiBehaviour.m_Button_AllSkin.CachedTransform.localPosition = new Vector3 (65, -51, -30);
			uiBehaviour.m_Button_StoneSkin.CachedTransform.localScale = new Vector3 (0.6f, 0.6f, 0.9f);
			uiBehaviour.m_Button_StoneSkin.CachedTransform.localPosition = new Vector3 (176, -57, -30);
			uiBehaviour.m_Button_ClipperSkin.CachedTransform.localScale = new Vector3 (0.6f, 0.6f, 0.9f);
			uiBehaviour.m_Button_ClipperSkin.CachedTransform.localPosition = new Vector3 (289, -57, -30);
			uiBehaviour.m_Button_ClothSkin.CachedTransform.localScale = new Vector3 (0.6f, 0.6f, 0.9f);
			uiBehaviour.m_Button_ClothSkin.CachedTransform.localPosition = new Vector3 (398, -57, -30);
		}
	}
}
