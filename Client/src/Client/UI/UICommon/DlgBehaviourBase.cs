using UnityEngine;

namespace Client.UI.UICommon
{
	/// <summary>
	/// 对话框根节点上的组件，子类在 Init 中按路径绑定界面控件
	/// </summary>
	public class DlgBehaviourBase : MonoBehaviour
	{
		public Transform CachedTransform
		{
			get { return m_cachedTransform; }
		}

		/// <summary>
		/// 子类先调用 base.Init()，再用 GetUIObject 查找控件
		/// </summary>
		public virtual void Init()
		{
			m_cachedTransform = transform;
		}

		/// <summary>
		/// 按 '/' 分隔的路径查找子节点上的控件，找不到返回 null
		/// </summary>
		public IXUIObject GetUIObject(string path)
		{
			Transform child = m_cachedTransform.Find(path);
			if (null == child)
			{
				return null;
			}
			return child.GetComponent<XUIObjectBase>();
		}

		private Transform m_cachedTransform = null;
	}
}
