/*
 * Shows a 3D preview of DlgStore.CurrentItem together with an action button for it. Init destroys
 * any previous preview and instantiates the item's prefab under the store render node. OnShow then
 * fills the name and tips labels and styles the button from btnstate. Holding an arrow sets the
 * rotation flags that Update applies each frame. The model button buys or equips the item through
 * UserDataCenter and saves. It then restyles itself and asks DlgStore to refresh its coin label
 * and entries.
 */
using Client.UI.UICommon;
using Client.GameMain;
using Client.Data.User;
using UnityEngine;

namespace Client.UI
{
	public class DlgStoreModel : DlgBase<DlgStoreModel,DlgStoreModelBehaviour>
	{
		/// <summary>
		/// Instance created by LoadModel and spun by Update; RemoveModel destroys it on Init and on
		/// quit. If the prefab fails to load, the field keeps its previous value.
		/// </summary>
		private GameObject m_cachedModel;
		/// <summary>
		/// Set while an arrow is held and cleared on release; Update reads this flag and m_isLeft
		/// every frame.
		/// </summary>
		private bool m_isRotate = false;
		private bool m_isLeft = false;
		/// <summary>
		/// Assigned only in the Purchase branch of Button_ModelHandler, so OnButtonReturnClicked
		/// needs a purchase to have been made first.
		/// </summary>
		private GameObject tips;

        #region override

        private Color colorBlue = new Color(60f/255f,159f/255f,200f/255f);

        public override string fileName
        {
            get { return "DlgStoreModel"; }
        }

		public override int layer
		{
			get { return 1; }
		}

		/// <summary>
		/// Destroying first means reopening for another item replaces the previous model instead of
		/// adding a second one.
		/// </summary>
		public override void Init()
		{
			RemoveModel ();
			LoadModel ();
		}

        public override void Reset()
		{
        }

        public override void RegisterEvent()
		{
			uiBehaviour.m_Button_Quit.RegisterClickEventHandler(Button_QuitHandler);
			uiBehaviour.m_Button_Model.RegisterClickEventHandler(Button_ModelHandler);
			// Both arrows share the press and release handlers; the direction comes from the
			// pressed object's name.
			uiBehaviour.m_Button_ArrowLeft.RegisterPressDownEventHandler (OnRotateButtonPressed);
			uiBehaviour.m_Button_ArrowRight.RegisterPressDownEventHandler (OnRotateButtonPressed);
			uiBehaviour.m_Button_ArrowLeft.RegisterPressUpEventHandler (OnRotateButtonUp);
			uiBehaviour.m_Button_ArrowRight.RegisterPressUpEventHandler (OnRotateButtonUp);
			uiBehaviour.m_Button_Return.RegisterClickEventHandler (OnButtonReturnClicked);
        }

		private bool OnRotateButtonPressed(IXUIObject xuiobject){
			m_isRotate = true;
			// Only the exact name "Button_ArrowLeft" turns left; any other name turns right.
			if (xuiobject.CachedGameObject.name == "Button_ArrowLeft") {
				m_isLeft = true;
			} else {
				m_isLeft = false;
			}
			return true;
		}

		private bool OnRotateButtonUp(IXUIObject xuiobject){
			m_isRotate = false;
			return true;
		}

		protected override void OnShow(){
			base.OnShow ();
			// Clears rotation in case a press had no matching release before the dialog was last
			// hidden.
			m_isRotate = false; 
			DlgStoreItem dsi = DlgStore.singleton.CurrentItem;
			uiBehaviour.m_Label_Name.SetText (LanguageManager.singleton.GetLabelByDesc("Skin" + dsi.id));
			uiBehaviour.m_Label_Tips.SetText (LanguageManager.singleton.GetLabelById (95));
			SetButtonStatus ();
		}
		/// <summary>
		/// Returns before changing anything if the background sprite is missing. A priced Purchase
		/// shows the amount with the coin icon and moves the label to x 20 to clear the icon; a
		/// free one shows label 82 at x 0. UnWear hides the model button, shows the equipped mark
		/// and tints the label blue.
		/// </summary>
		private void SetButtonStatus(){
			IXUISprite sprite = uiBehaviour.m_Sprite_btnbg;
			if (sprite == null)
				return;			
			sprite.SetVisible (true);
			switch (DlgStore.singleton.CurrentItem.btnstate) {
			case (int)StoreBtnState.Purchase:
				uiBehaviour.m_Button_Model.SetVisible(true);
				uiBehaviour.m_Sprite_Equiped.SetVisible(false);
				if (DlgStore.singleton.CurrentItem.useamount != 0){
					uiBehaviour.m_Label_ModelBtn.SetText(DlgStore.singleton.CurrentItem.useamount.ToString());
					uiBehaviour.m_Sprite_Icon.SetVisible(true);
					uiBehaviour.m_Label_ModelBtn.CachedTransform.localPosition = new Vector3(20,uiBehaviour.m_Label_ModelBtn.CachedTransform.localPosition.y,uiBehaviour.m_Label_ModelBtn.CachedTransform.localPosition.z);
				}
				else{
					uiBehaviour.m_Label_ModelBtn.SetText(LanguageManager.singleton.GetLabelById(82));
					uiBehaviour.m_Sprite_Icon.SetVisible(false);
					uiBehaviour.m_Label_ModelBtn.CachedTransform.localPosition = new Vector3(0,uiBehaviour.m_Label_ModelBtn.CachedTransform.localPosition.y,uiBehaviour.m_Label_ModelBtn.CachedTransform.localPosition.z);
				}
				sprite.SetSprite("jixuanniu");
				sprite.Color = Color.white;
				break;
			case (int)StoreBtnState.Wear:
				uiBehaviour.m_Button_Model.SetVisible(true);
				uiBehaviour.m_Sprite_Equiped.SetVisible(false);
				uiBehaviour.m_Sprite_Icon.SetVisible(false);
				uiBehaviour.m_Label_ModelBtn.SetText(LanguageManager.singleton.GetLabelById(94));
				sprite.SetSprite("lanseanniu");
				uiBehaviour.m_Label_ModelBtn.CachedTransform.localPosition = new Vector3(0,uiBehaviour.m_Label_ModelBtn.CachedTransform.localPosition.y,uiBehaviour.m_Label_ModelBtn.CachedTransform.localPosition.z);
				sprite.Color = Color.white;
				break;
			case (int)StoreBtnState.UnWear:
				uiBehaviour.m_Button_Model.SetVisible(false);
				uiBehaviour.m_Sprite_Equiped.SetVisible(true);
				uiBehaviour.m_Sprite_Icon.SetVisible(false);
				uiBehaviour.m_Label_ModelBtn.SetText(LanguageManager.singleton.GetLabelById(84));
				uiBehaviour.m_Label_ModelBtn.CachedTransform.localPosition = new Vector3(0,uiBehaviour.m_Label_ModelBtn.CachedTransform.localPosition.y,uiBehaviour.m_Label_ModelBtn.CachedTransform.localPosition.z);
				uiBehaviour.m_Label_ModelBtn.Color = colorBlue;
				break;
			}
		}

		/// <summary>
		/// Spins about the model's own up axis at 90 degrees per second, scaled by frame time:
		/// holding left for 0.5 s turns it 45 degrees, and right turns it the other way.
		/// </summary>
		public override void Update(){
			if (m_isRotate) {
				if(m_isLeft)
					m_cachedModel.transform.Rotate(Vector3.up * Time.deltaTime * 90); 
				else
					m_cachedModel.transform.Rotate(-Vector3.up * Time.deltaTime * 90); 
			}
		}

        #endregion

		private bool Button_QuitHandler(IXUIObject xuiobject)
		{
			RemoveModel ();
			SetVisible(false);
			UnLoad ();	
			return true;
			
		}

		private bool OnButtonReturnClicked(IXUIObject xuiobject){
			tips.GetComponent<Animation> ().Play ();
			uiBehaviour.m_Button_Return.SetVisible (false);		
			return true;
		}

		/// <summary>
		/// A purchase succeeds when coins cover the price: 120 coins and useamount 100 leaves 20.
		/// The item is then added and saved, the store's coin label is updated, and the FX and tips
		/// appear, with tips scaled from 0.5 to 1 over 0.3 s. Too few coins shows DlgTips and
		/// changes nothing. Wear equips and saves; UnWear only logs. Both refresh calls at the end
		/// re-read btnstate for this dialog and for the store list.
		/// </summary>
		private bool Button_ModelHandler(IXUIObject xuiobject)
		{	
			DlgStoreItem dsi = DlgStore.singleton.CurrentItem;

			switch (dsi.btnstate) {
			case (int)StoreBtnState.Purchase:
				if (UserDataCenter.singleton.BaseData.coin >= dsi.useamount) {
					UserDataCenter.singleton.BaseData.coin -= dsi.useamount;
					UserDataCenter.singleton.StoreData.AddItem(dsi);
					UserDataCenter.singleton.Save ();
					DlgStore.singleton.RefreshCoins ();
					// Both children are found by path and must exist, or reading gameObject
					// throws.
					var fx = uiBehaviour.CachedTransform.FindChild ("Anchor_Center/FX").gameObject;
					fx.SetActive (true);
					tips = uiBehaviour.CachedTransform.FindChild ("Anchor_Center/Tips").gameObject;
					tips.SetActive (true);
						tips.transform.localScale = Vector3.one*0.5f;
					UIManager.singleton.BeginTweenScale (tips.gameObject, 0.3f, new Vector3 (1f, 1f, 1f));
				} else {
					DlgTips.singleton.SetVisible (true);
				}
				break;
			case (int)StoreBtnState.Wear:
				UserDataCenter.singleton.StoreData.EquipItem(dsi);
				UserDataCenter.singleton.Save ();
				break;
			case (int)StoreBtnState.UnWear:
				Debug.Log ("无效");
				break;
			}
			SetButtonStatus ();
			DlgStore.singleton.RefreshItemStatus ();
			return true;
		}
		/// <summary>
		/// The field is not cleared, so it still refers to the destroyed object until LoadModel
		/// assigns a new one.
		/// </summary>
		private void RemoveModel(){
			if (m_cachedModel != null)
				GameObject.Destroy (m_cachedModel);			
		}
		/// <summary>
		/// Loads the prefab from Resources at "Model/Player/" plus the item's model name; if the
		/// prefab is missing it logs and returns without creating anything. The prefab must carry a
		/// BoxCollider, a Rigidbody, a "Shadow" child and a "Model" child with an "IDLE01" clip, or
		/// the following calls throw.
		/// </summary>
		private void LoadModel(){
			string path = "Model/Player/" + DlgStore.singleton.CurrentItem.model;
			GameObject obj = UnityEngine.Resources.Load (path) as GameObject;
			if (null == obj) {
				Debug.Log ("DlgStoreMode LoadModel null==obj");
				return;
			}
			m_cachedModel = GameObject.Instantiate (obj);
			// Turning off the collider and gravity keeps the preview still and out of physics
			// contact.
			m_cachedModel.GetComponent<BoxCollider> ().enabled = false;
			m_cachedModel.GetComponent<Rigidbody> ().useGravity = false;
			m_cachedModel.transform.Find ("Shadow").gameObject.SetActive (false);
			// GetComponentsInChildren includes the root, so every object in the hierarchy ends up
			// on layer 19.
			m_cachedModel.layer = 19;
			foreach (Transform tf in m_cachedModel.GetComponentsInChildren<Transform>()) {
				tf.gameObject.layer = 19;
			}
			Transform t = m_cachedModel.transform;
			// Parented under the first child of the store render node with position, rotation and
			// scale reset, so it sits at that node's origin.
			t.parent = GameBehaviour.Instance.RenderStoreModel.GetChild (0).transform;
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;
			t.localEulerAngles = Vector3.zero;
			Transform tt = t.Find ("Model");
			Animation a = tt.GetComponent<Animation>();
			a.Play ("IDLE01");
		}
	}
}
