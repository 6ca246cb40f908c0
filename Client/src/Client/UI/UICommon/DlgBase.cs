/*
 * Generic base for dialogs, where each dialog type is a singleton. On first show it loads the
 * prefab from Resources/UI/fileName, parents it hidden under UIManager's UIRoot and finds or adds
 * its TBehaviour. It then runs the behaviour's Init, the dialog's Init and RegisterEvent, and
 * finally registers with UIManager. UnLoad reverses this: it deregisters, calls Reset and
 * OnUnLoad, then destroys the object. Prepared, true while a behaviour is held, is the one flag
 * every method checks.
 */
using UnityEngine;
using Common;

namespace Client.UI.UICommon
{
	/// <summary>
	/// 对话框基类：单件，按需同步加载界面资源 fileName，并把事件交给子类
	/// </summary>
	public abstract class DlgBase<TDlg, TBehaviour> : Singleton<TDlg>, IXUIDlg
		where TDlg : DlgBase<TDlg, TBehaviour>, new()
		where TBehaviour : DlgBehaviourBase
	{
		#region properties
		/// <summary>
		/// 资源名，不包括路径
		/// </summary>
		public abstract string fileName { get; }

		/// <summary>
		/// 表示对话框的类型
		/// </summary>
		public virtual uint Type
		{
			get { return (uint)EUIDlgType.Default; }
		}

		/// <summary>
		/// 显示层次
		/// </summary>
		public virtual int layer
		{
			get { return 0; }
		}

		/// <summary>
		/// 常驻的对话框不被 UIManager.CloseAllDlg 关闭
		/// </summary>
		public virtual bool IsPersist
		{
			get { return false; }
		}

		public TBehaviour uiBehaviour
		{
			get { return m_uiBehaviour; }
		}

		DlgBehaviourBase IXUIDlg.uiBehaviour
		{
			get { return m_uiBehaviour; }
		}

		/// <summary>
		/// 已加载并初始化
		/// </summary>
		public bool Prepared
		{
			get { return m_uiBehaviour != null; }
		}
		#endregion

		#region 子类实现
		public abstract void Init();
		public abstract void Reset();
		/// <summary>
		/// 注册界面上的事件
		/// </summary>
		public abstract void RegisterEvent();

		protected virtual void OnShow()
		{
		}

		protected virtual void OnRefresh()
		{
		}

		protected virtual void OnUnLoad()
		{
		}

		public virtual void Update()
		{
		}

		public virtual void FixedUpdate()
		{
		}
		#endregion

		#region method
		/// <summary>
		/// 同步加载到 UI 根节点下，加载后仍隐藏
		/// </summary>
		public void Load()
		{
			if (Prepared)
			{
				return;
			}
			GameObject prefab = Resources.Load("UI/" + fileName) as GameObject;
			GameObject dlgObject = Object.Instantiate(prefab);
			dlgObject.name = fileName;
			dlgObject.transform.parent = UIManager.singleton.UIRoot;
			dlgObject.SetActive(false);
			// Uses a behaviour already on the prefab if there is one, otherwise adds a new one.
			m_uiBehaviour = dlgObject.GetComponent<TBehaviour>();
			if (null == m_uiBehaviour)
			{
				m_uiBehaviour = dlgObject.AddComponent<TBehaviour>();
			}
			m_uiBehaviour.Init();
			Init();
			RegisterEvent();
			UIManager.singleton.AddDlg(this);
		}

		public void UnLoad()
		{
			if (!Prepared)
			{
				return;
			}
			// Deregistration comes first, so UIManager no longer reaches the dialog while it
			// resets and is destroyed.
			UIManager.singleton.RemoveDlg(this);
			Reset();
			OnUnLoad();
			Object.Destroy(m_uiBehaviour.gameObject);
			m_uiBehaviour = null;
		}

		/// <summary>
		/// 显示时按需加载，每次显示都调用 OnShow
		/// </summary>
		public virtual void SetVisible(bool bIsVisible)
		{
			if (bIsVisible)
			{
				Load();
				m_uiBehaviour.gameObject.SetActive(true);
				OnShow();
			}
			else if (Prepared)
			{
				m_uiBehaviour.gameObject.SetActive(false);
			}
		}

		public bool IsVisible()
		{
			// A loaded but hidden dialog reports false, and UIManager's Update and FixedUpdate
			// loops use that to skip it.
			return Prepared && m_uiBehaviour.gameObject.activeSelf;
		}

		public void Refresh()
		{
			if (Prepared)
			{
				OnRefresh();
			}
		}
		#endregion

		private TBehaviour m_uiBehaviour = null;
	}
}
