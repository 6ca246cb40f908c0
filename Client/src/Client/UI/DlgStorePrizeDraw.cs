/*
 * Runs a store screen where the player picks one of three models (Cloth, Clipper, Stone) and then
 * watches a scripted attack against an opponent model. Picking a model destroys the previous one
 * under the user render slot, instantiates the matching prefab, and records its type and its
 * Animation in fields. The attack button loads the opponent, tweens the labels and buttons to new
 * positions, and starts three timed coroutines that read those Animation fields to play the
 * switch, skill and result clips in turn. OnShow resets the render rotations and always starts
 * from the Cloth model.
 */
using System.Collections;
using Common;
using Utility.Export;
using UnityEngine;
using Client.Data.User;
using Client.Store;
using Client.UI.UICommon;
using Client.Data;
using norleTia.Platform;

namespace Client.UI
{
	public class DlgStorePrizeDraw:DlgBase<DlgStorePrizeDraw,DlgStorePrizeDrawBehaviour>
	{
		/// <summary>
		/// Type of the model now under the user slot; the three pick handlers compare against it to
		/// skip reloading the same prefab.
		/// </summary>
		UserModelType m_userModelType=UserModelType.Cloth;
		/// <summary>
		/// Animations of the loaded user and opponent models, set only after a successful load and
		/// read by the delayed coroutines, which skip a null one.
		/// </summary>
		Animation m_userAnimation=null;
		Animation m_AIAnimation=null;
		public override string fileName {
			get {
				return "DlgStorePrizeDraw";
			}
		}
		
		public override int layer {
			get {
				return 0;
			}
		}
		
		public override void Init ()
		{
			
		}
		
		public override void Reset ()
		{
		
		}
		
		public override void RegisterEvent ()
		{
			uiBehaviour.m_Button_Cloth.RegisterClickEventHandler(Button_ClothHandler);
			uiBehaviour.m_Button_Clipper.RegisterClickEventHandler(Button_ClipperHandler);
			uiBehaviour.m_Button_Stone.RegisterClickEventHandler(Button_StoneHandler);
			uiBehaviour.m_Button_attack.RegisterClickEventHandler(Button_attackHandler);
			uiBehaviour.m_Button_Quit.RegisterClickEventHandler(Button_QuitHandler);
		}

		bool Button_QuitHandler(IXUIObject uiobject)
		{
			// The render slot lives on GameBehaviour.Instance, outside this dialog, so the model
			// is destroyed before the dialog hides and unloads.
			RemoveUserModel ();
			SetVisible(false);
			UnLoad ();
			return true;
		}

		protected override void OnShow ()
		{
			base.OnShow ();
			uiBehaviour.m_UserModelRender.CachedTransform.localRotation = Quaternion.Euler (0,0,30);
			uiBehaviour.m_AIModelRender.CachedTransform.localRotation = Quaternion.Euler (0, 0, 30);
			// OnShow ignores m_userModelType and always rebuilds, so a reopened dialog starts on
			// Cloth with the Cloth background sprite shown.
			RemoveUserModel ();
			LoadUserModel (UserModelType.Cloth);
		}

		bool Button_ClothHandler(IXUIObject uiobject)
		{
			// The same model is already shown, so there is nothing to rebuild.
			if(m_userModelType == UserModelType.Cloth)
				return true;
			RemoveUserModel ();
			LoadUserModel (UserModelType.Cloth);
			return true;
		}
		
		bool Button_ClipperHandler(IXUIObject uiobject)
		{
			
			if(m_userModelType == UserModelType.Clipper)
				return true;
			RemoveUserModel();
			LoadUserModel (UserModelType.Clipper);

			return true;
		}
		
		bool Button_StoneHandler(IXUIObject uiobject)
		{
			if(m_userModelType == UserModelType.Stone)
				return true;
			RemoveUserModel();
			LoadUserModel (UserModelType.Stone);

			return true;
		}

		bool Button_attackHandler(IXUIObject uiobject)
		{
			uiBehaviour.m_Sprite_unknown.SetVisible (false);
			// The opponent is always the Clipper prefab, whatever the player picked.
			LoadAIModel (AIModelType.Clipper);

			// All six tweens last 1.0 s and move each element to a fixed local position.
			UIManager.singleton.BeginTweenPosition (uiBehaviour.m_Label_attack.CachedGameObject, 1.0f, new Vector3 (50.0f, 100.0f, -0.5f));
			UIManager.singleton.BeginTweenPosition (uiBehaviour.m_Label_attackslogan.CachedGameObject, 1.0f, new Vector3 (50.0f, 35.0f, -0.5f));
			UIManager.singleton.BeginTweenPosition (uiBehaviour.m_Button_Cloth.CachedGameObject, 1.0f, new Vector3 (-77.0f, -68.0f, -30.0f));
			UIManager.singleton.BeginTweenPosition (uiBehaviour.m_Button_Clipper.CachedGameObject, 1.0f, new Vector3 (-184.0f, -68.0f, -30.0f));
			UIManager.singleton.BeginTweenPosition (uiBehaviour.m_Button_Stone.CachedGameObject, 1.0f, new Vector3 (-292.0f, -68.0f, -30.0f));
			UIManager.singleton.BeginTweenPosition (uiBehaviour.m_Button_attack.CachedGameObject, 1.0f, new Vector3 (34.0f, -68.0f, -30.0f));

			// The three coroutines start together on GameBehaviour.Instance, so each delay counts
			// from this click rather than from the previous coroutine. The switch clips play at
			// 1.1 s, just after the 1.0 s tweens end. The skill clips play at 2.0 s. The result
			// plays at 2.5 s, just after the 0.467 s skill tween ends near 2.467 s.
			GameBehaviour.Instance.StartCoroutine (DelayPlaySwitchAnimation (1.1f));
			GameBehaviour.Instance.StartCoroutine (DelayPlaySkillAnimation (2.0f));
			GameBehaviour.Instance.StartCoroutine (DelayPlayResultAnimation (2.5f));
			return true;
		}

		void RemoveUserModel()
		{
			// GetComponentsInChildren<Transform> returns the slot transform itself plus every
			// descendant, and each one not named "Model" is destroyed.
			Transform parent = GameBehaviour.Instance.RenderStoreUserModel.GetChild (0).transform;
			Transform[] children = parent.GetComponentsInChildren<Transform> ();
			if (children != null && children.Length > 0) {
				// Object.Destroy takes effect at the end of the frame, so these objects still
				// exist while LoadUserModel runs right after.
				foreach (Transform child in children) {
					if (child.gameObject.name != "Model")
						Object.Destroy (child.gameObject);
				}
			}
			else {
				Debug.Log("RemoveUserModel RenderModel1Childs.Length<1");
			}
		}

		void LoadUserModel(UserModelType buttonType)
		{
			string url="";
			// Each case sets the prefab path and shows only the background sprite of the chosen
			// model.
			switch(buttonType)
			{
			case UserModelType.Clipper:
				url="Model/Player/jiandao";
				uiBehaviour.m_Sprite_ClipperBg.SetVisible(true);
				uiBehaviour.m_Sprite_ClothBg.SetVisible(false);
				uiBehaviour.m_Sprite_StoneBg.SetVisible(false);
				break;
			case UserModelType.Cloth:
				uiBehaviour.m_Sprite_ClipperBg.SetVisible(false);
				uiBehaviour.m_Sprite_ClothBg.SetVisible(true);
				uiBehaviour.m_Sprite_StoneBg.SetVisible(false);
				url="Model/Player/bu";
				break;
			case UserModelType.Stone:
				uiBehaviour.m_Sprite_ClipperBg.SetVisible(false);
				uiBehaviour.m_Sprite_ClothBg.SetVisible(false);
				uiBehaviour.m_Sprite_StoneBg.SetVisible(true);
				url="Model/Player/shitou";
				break;
			}
			// The type is stored before the load is tried, so if the prefab is missing, pressing
			// the same button again returns early instead of retrying.
			m_userModelType=buttonType;
			GameObject obj=Resources.Load(url) as GameObject;
			if(null==obj){
				Debug.Log("DlgStoreMode LoadUserModel null==obj");
				return;
			}
				
			GameObject roleObj=null;
			roleObj=Object.Instantiate(obj);
			// With the collider and gravity off, the display model does not react to physics.
			roleObj.GetComponent<BoxCollider>().enabled=false;
			roleObj.GetComponent<Rigidbody>().useGravity=false;
			roleObj.transform.GetChild (1).gameObject.SetActive(false);
			roleObj.layer=19;
			// Unity layers are set per object, not inherited, so the root's layer is copied to
			// every descendant.
			Transform[]children=roleObj.GetComponentsInChildren<Transform> ();
			foreach(Transform child in children)
			{
				child.gameObject.layer=19;
			}
			Transform role=roleObj.transform;
			role.parent = GameBehaviour.Instance.RenderStoreUserModel.GetChild (0).transform;
			role.localPosition = Vector3.zero;
			role.eulerAngles=new Vector3(10f,320,0);
			role.localScale= Vector3.one;
			// This local-rotation assignment runs last and overrides the world angles set two
			// lines above, leaving the model unrotated relative to the slot.
			role.localEulerAngles=Vector3.zero;					
			Transform model=role.Find ("Model");
			Animation userAnimation = model.GetComponent<Animation> ();
			// The clip is stopped so the model stays still until the attack coroutines call Play;
			// the reference is kept for them.
			userAnimation.Stop ();
			this.m_userAnimation = userAnimation;
		}

		void LoadAIModel(AIModelType aiModelType)
		{
			string url="";
			switch(aiModelType)
			{
			case AIModelType.Clipper:
				url="Model/Player/jiandao";
				break;
			case AIModelType.Cloth:
				url="Model/Player/bu";
				break;
			case AIModelType.Stone:
				url="Model/Player/shitou";
				break;
			}
			GameObject obj=Resources.Load(url) as GameObject;
			if(null==obj){
				Debug.Log("DlgStoreMode LoadAIModel null==obj");
				return;
			}
			// The opponent loaded by an earlier attack goes, so one model stays under the slot.
			Transform aiParent = GameBehaviour.Instance.RenderStoreAIModel.GetChild (0).transform;
			// Destroy is deferred to the end of the frame, so childCount does not shrink inside
			// this loop and indexing by i reaches every child.
			for (int i = 0; i < aiParent.childCount; i++) {
				Object.Destroy (aiParent.GetChild (i).gameObject);
			}
				
			GameObject roleObj=null;
			roleObj=Object.Instantiate(obj);
			roleObj.GetComponent<BoxCollider>().enabled=false;
			roleObj.GetComponent<Rigidbody>().useGravity=false;
			roleObj.transform.GetChild (1).gameObject.SetActive(false);
			roleObj.layer=19;
			Transform[]children=roleObj.GetComponentsInChildren<Transform> ();
			foreach(Transform child in children)
			{
				child.gameObject.layer=19;
			}
			Transform role=roleObj.transform;
			// Placement matches LoadUserModel, where the final localEulerAngles assignment wins
			// over the eulerAngles line.
			role.parent = GameBehaviour.Instance.RenderStoreAIModel.GetChild (0).transform;
			role.localPosition = Vector3.zero;
			role.eulerAngles=new Vector3(10f,320,0);
			role.localScale= Vector3.one;
			role.localEulerAngles=Vector3.zero;					
			Transform model=role.Find ("Model");
			Animation aiAnimation = model.GetComponent<Animation> ();
			aiAnimation.Stop ();
			this.m_AIAnimation = aiAnimation;
		}

		IEnumerator DelayPlaySwitchAnimation (float delay)
		{
			yield return new WaitForSeconds (delay);
			if (m_userAnimation != null) {
				m_userAnimation.Play("SWITCH");
			}
			if (m_AIAnimation != null) {
				m_AIAnimation.Play("SWITCH");
			}
		}

		IEnumerator DelayPlaySkillAnimation (float delay)
		{
			yield return new WaitForSeconds (delay);
			// Over 0.467 s the two render objects move toward opposite sides while both models
			// play SKILL01.
			UIManager.singleton.BeginTweenPosition (uiBehaviour.m_UserModelRender.CachedGameObject, 0.467f, new Vector3 (502.0f, -86.0f, -23.48f));
			UIManager.singleton.BeginTweenPosition (uiBehaviour.m_AIModelRender.CachedGameObject, 0.467f, new Vector3 (-475.0f, -16.0f, -20.0f));
			if (m_userAnimation != null) {
				m_userAnimation.Play("SKILL01");
			}
			if (m_AIAnimation != null) {
				m_AIAnimation.Play("SKILL01");
			}
		}

		IEnumerator DelayPlayResultAnimation (float delay)
		{
			yield return new WaitForSeconds (delay);
			// The outcome is fixed: the user model plays SKILL02 and the opponent plays DEATH,
			// whichever model the user chose.
			if (m_userAnimation != null) {
				m_userAnimation.Play("SKILL02");
			}
			if (m_AIAnimation != null) {
				m_AIAnimation.Play("DEATH");
			}
		}
	}
}
