/*
 * Central registry and driver for loaded dialogs. DlgBase.Load adds each dialog to a dictionary
 * keyed by fileName and UnLoad removes it. Update and FixedUpdate reach only the visible dialogs,
 * while CloseAllDlg and Clear act on all of them at once. Init supplies the UI library tool and
 * the root transform that dialogs parent themselves under. Until Init runs, the touch, camera and
 * tween members return defaults or do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Client.UI.UICommon;

namespace Client.UI
{
    /// <summary>
    /// 管理已加载的对话框，驱动它们的 Update/FixedUpdate，并转发界面库（IXUITool）的触摸、相机和动画
    /// </summary>
    public class UIManager : Singleton<UIManager>
    {
        #region properties
        /// <summary>
        /// 输入已经处理了这次事件（双击）
        /// </summary>
        public bool IsEventProcessed { get; set; }

        public bool IsAnyTouchInUI
        {
            get { return m_tool != null && m_tool.IsAnyTouchInUI; }
        }

        /// <summary>
        /// 当前的鼠标或触摸，没有时为 null
        /// </summary>
        public IMouseOrTouch CurrentTouch
        {
            get { return m_tool != null ? m_tool.CurrentTouch : null; }
        }

        public int CurrentTouchID
        {
            // -1 stands for no tool, not for a real touch.
            get { return m_tool != null ? m_tool.CurrentTouchID : -1; }
        }

        public Camera UICamera
        {
            get { return m_tool != null ? m_tool.UICamera : null; }
        }

        /// <summary>
        /// 对话框加载到这个节点下
        /// </summary>
        public Transform UIRoot
        {
            get { return m_uiRoot; }
        }

        /// <summary>
        /// 已加载的对话框
        /// </summary>
        public IEnumerable<IXUIDlg> LoadedDlgs
        {
            // A live view of the dictionary values; it changes as dialogs load and unload.
            get { return m_dicDlg.Values; }
        }
        #endregion

        #region method
        public void Init(IXUITool tool, Transform uiRoot)
        {
            m_tool = tool;
            m_uiRoot = uiRoot;
        }

        /// <summary>
        /// 按资源名取已加载的对话框，未加载返回 null
        /// </summary>
        public IXUIDlg GetDlg(string fileName)
        {
            IXUIDlg dlg = null;
            m_dicDlg.TryGetValue(fileName, out dlg);
            return dlg;
        }

        public void Update()
        {
            // 对话框的 Update 里可能加载或卸载别的对话框，所以遍历副本
            foreach (IXUIDlg dlg in new List<IXUIDlg>(m_dicDlg.Values))
            {
                if (dlg.IsVisible())
                {
                    dlg.Update();
                }
            }
        }

        public void FixedUpdate()
        {
            // Walks a copy for the same reason as Update: a dialog's FixedUpdate can load or
            // unload dialogs.
            foreach (IXUIDlg dlg in new List<IXUIDlg>(m_dicDlg.Values))
            {
                if (dlg.IsVisible())
                {
                    dlg.FixedUpdate();
                }
            }
        }

        /// <summary>
        /// 退出时卸载所有对话框
        /// </summary>
        public void Clear()
        {
            // Each UnLoad calls RemoveDlg on this dictionary, so the loop must walk a copy.
            foreach (IXUIDlg dlg in new List<IXUIDlg>(m_dicDlg.Values))
            {
                dlg.UnLoad();
            }
        }

        /// <summary>
        /// 隐藏 mask 所指的对话框，常驻对话框除外
        /// </summary>
        public void CloseAllDlg(CloseMask mask)
        {
            foreach (IXUIDlg dlg in new List<IXUIDlg>(m_dicDlg.Values))
            {
                if (dlg.IsPersist)
                {
                    continue;
                }
                // With Mask_View only dialogs whose Type equals UIType.Panel are hidden; any other
                // mask hides every non-persistent dialog. Hidden dialogs stay loaded and
                // registered.
                if (mask == CloseMask.Mask_View && dlg.Type != (uint)UIType.Panel)
                {
                    continue;
                }
                dlg.SetVisible(false);
            }
        }

        public void ShowTooltip(string strText, bool bShow)
        {
            if (m_tool != null)
            {
                m_tool.ShowTooltip(strText, bShow);
            }
        }

        /// <summary>
        /// 在 duration 秒内把 go 移到本地坐标 pos
        /// </summary>
        public void BeginTweenPosition(GameObject go, float duration, Vector3 pos)
        {
            if (m_tool != null)
            {
                m_tool.BeginTweenPosition(go, duration, pos);
            }
        }

        /// <summary>
        /// 在 duration 秒内把 go 缩放到 scale
        /// </summary>
        public void BeginTweenScale(GameObject go, float duration, Vector3 scale)
        {
            if (m_tool != null)
            {
                m_tool.BeginTweenScale(go, duration, scale);
            }
        }

        internal void AddDlg(IXUIDlg dlg)
        {
            // Indexer assignment: a second dialog with the same fileName replaces the first entry
            // instead of throwing.
            m_dicDlg[dlg.fileName] = dlg;
        }

        internal void RemoveDlg(IXUIDlg dlg)
        {
            // Removing a fileName that is not present changes nothing.
            m_dicDlg.Remove(dlg.fileName);
        }
        #endregion

        private IXUITool m_tool = null;
        private Transform m_uiRoot = null;
        private Dictionary<string, IXUIDlg> m_dicDlg = new Dictionary<string, IXUIDlg>();
    }
}
