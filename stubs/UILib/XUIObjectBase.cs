// Stand-in for the maker's UI library (an NGUI-based widget library): the widget component.
// One plain widget class serves every widget interface; it holds its state (text, sprite,
// colour, value, checked, enabled, list rows) and fires the handlers registered on it when the
// host delivers an event through Click/Press/Drag/Select/SetChecked (the event system's part).
using System.Collections.Generic;
using UnityEngine;
using Client.UI.UICommon;
using UILib;

/// <summary>
/// Base component of every widget; visibility is the object's own active state.
/// </summary>
public abstract class XUIObjectBase : MonoBehaviour, IXUIObject
{
    public Transform CachedTransform
    {
        get { return transform; }
    }

    public GameObject CachedGameObject
    {
        get { return gameObject; }
    }

    public void SetVisible(bool bVisible)
    {
        gameObject.SetActive(bVisible);
    }

    public bool IsVisible()
    {
        return gameObject.activeSelf;
    }
}

namespace UILib.XUIExt
{
    public class XUIWidget : XUIObjectBase, IXUIButton, IXUILabel, IXUISprite, IXUIList, IXUIListItem,
        IXUIProgress, IXUIScrollBar, IXUIInput, IXUICheckBox, IXUIPicture, IXUIGroup
    {
        /// <summary>
        /// A widget object carrying the two tween helpers: [0] scale, [1] colour, and the
        /// Animation that animated widgets carry (blank art: any clip plays).
        /// </summary>
        public static XUIWidget Create(string name, Transform parent)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.parent = parent;
            }
            else
            {
                Object.DontDestroyOnLoad(go);
            }
            XUIWidget widget = go.AddComponent<XUIWidget>();
            go.AddComponent<XUITweenScale>();
            go.AddComponent<XUITweenColor>();
            go.AddComponent<Animation>();
            return widget;
        }

        #region host events
        public void Click()
        {
            if (Accepts && m_clickHandler != null)
            {
                m_clickHandler(this);
            }
        }

        public void Press(bool bPressed)
        {
            if (!Accepts)
            {
                return;
            }
            if (bPressed)
            {
                XUITool.BeginTouch(this, transform.position);
            }
            ButtonPressEventHandler handler = bPressed ? m_pressDownHandler : m_pressUpHandler;
            if (handler != null)
            {
                handler(this);
            }
            if (!bPressed)
            {
                XUITool.EndTouch(this);
            }
        }

        public void Drag(Vector2 delta)
        {
            XUITool.DragTouch(delta);
            if (Accepts && m_dragHandler != null)
            {
                m_dragHandler(this, delta);
            }
        }

        /// <summary>
        /// Selects this row in its list, or toggles a check box.
        /// </summary>
        public void Select()
        {
            if (m_list == null)
            {
                SetChecked(!m_bChecked);
                return;
            }
            m_list.m_nSelectedIndex = Index;
            if (m_list.m_listSelectHandler != null)
            {
                m_list.m_listSelectHandler(this);
            }
        }

        public void SetChecked(bool bChecked)
        {
            m_bChecked = bChecked;
            if (m_checkHandler != null)
            {
                m_checkHandler(this);
            }
        }

        /// <summary>
        /// A disabled or hidden widget takes no input.
        /// </summary>
        private bool Accepts
        {
            get { return m_bEnable && gameObject.activeInHierarchy; }
        }

        /// <summary>
        /// One line of the state that differs from a blank widget.
        /// </summary>
        public string Describe()
        {
            string str = IsVisible() ? "" : "hidden ";
            if (m_strText != "") str += "text=\"" + m_strText + "\" ";
            if (m_strSprite != "") str += "sprite=" + m_strSprite + " ";
            if (m_fValue != 0f) str += "value=" + m_fValue.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ";
            if (m_bChecked) str += "checked ";
            if (!m_bEnable) str += "disabled ";
            if (Count > 0) str += "rows=" + Count + " ";
            return str.TrimEnd();
        }
        #endregion

        #region button, input, check box
        public void RegisterClickEventHandler(ButtonClickEventHandler handler)
        {
            m_clickHandler = handler;
        }

        public void RegisterPressDownEventHandler(ButtonPressEventHandler handler)
        {
            m_pressDownHandler = handler;
        }

        public void RegisterPressUpEventHandler(ButtonPressEventHandler handler)
        {
            m_pressUpHandler = handler;
        }

        public void RegisterDragEventHandler(DragEventHandler handler)
        {
            m_dragHandler = handler;
        }

        public void RegisterOnCheckEventHandler(CheckBoxOnCheckEventHandler handler)
        {
            m_checkHandler = handler;
        }

        public void SetEnable(bool bEnable)
        {
            m_bEnable = bEnable;
        }

        public bool bChecked
        {
            get { return m_bChecked; }
        }
        #endregion

        #region label, sprite, progress, scroll bar
        public void SetText(string strText)
        {
            m_strText = strText;
        }

        public string GetText()
        {
            return m_strText;
        }

        public void SetSprite(string strSprite)
        {
            m_strSprite = strSprite;
        }

        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public float Alpha
        {
            set { m_color.a = value; }
        }

        /// <summary>
        /// One unit a character, in font-size units.
        /// </summary>
        public Vector2 RelativeSize
        {
            get { return new Vector2(m_strText.Length, 1f); }
        }

        /// <summary>
        /// A blank sprite, one unit square.
        /// </summary>
        public Rect outer
        {
            get { return new Rect(0f, 0f, 1f, 1f); }
        }

        public void SetFillAmount(float fAmount)
        {
            m_fValue = fAmount;
        }

        public float value
        {
            get { return m_fValue; }
            set { m_fValue = value; }
        }
        #endregion

        #region list
        /// <summary>
        /// The prefab rows a list was laid out with, for lists that code reads by count or index
        /// (the start screen's levels, the score boards). They are made on that first read; a list
        /// that code first fills with AddListItem was laid out empty, as the store's grid was.
        /// </summary>
        public int PrefabRows
        {
            set { m_nPrefabRows = value; }
        }

        private List<XUIWidget> Rows
        {
            get
            {
                for (; m_nPrefabRows > 0; m_nPrefabRows--)
                {
                    NewRow();
                }
                return m_listRows;
            }
        }

        public int Count
        {
            get { return Rows.Count; }
        }

        public IXUIListItem GetItemByIndex(int nIndex)
        {
            if (nIndex < 0 || nIndex >= Rows.Count)
            {
                return null;
            }
            return m_listRows[nIndex];
        }

        public IXUIListItem AddListItem()
        {
            m_nPrefabRows = 0;
            return NewRow();
        }

        private XUIWidget NewRow()
        {
            XUIWidget row = Create("Item", transform);
            row.m_list = this;
            m_listRows.Add(row);
            return row;
        }

        public void DelItem(IXUIListItem uiListItem)
        {
            XUIWidget row = uiListItem as XUIWidget;
            if (m_listRows.Remove(row))
            {
                Object.Destroy(row.gameObject);
            }
        }

        public void Clear()
        {
            foreach (XUIWidget row in m_listRows)
            {
                Object.Destroy(row.gameObject);
            }
            m_listRows.Clear();
            m_nPrefabRows = 0;
            m_nSelectedIndex = -1;
        }

        /// <summary>
        /// Rows are not laid out by the stand-in (cell size and re-layout): their positions are
        /// what the dialogs set.
        /// </summary>
        public void Refresh()
        {
        }

        public void SetSize(int nWidth, int nHeight)
        {
        }

        public void SetSelectedItemById(uint unId)
        {
            m_nSelectedIndex = Rows.FindIndex(row => row.m_unId == unId);
        }

        public void SetSelectedIndex(int nIndex)
        {
            m_nSelectedIndex = nIndex;
        }

        public int GetSelectedIndex()
        {
            return m_nSelectedIndex;
        }

        public IXUIListItem GetSelectedItem()
        {
            return GetItemByIndex(m_nSelectedIndex);
        }

        public void RegisterListSelectEventHandler(ListSelectEventHandler handler)
        {
            m_listSelectHandler = handler;
        }
        #endregion

        #region list row
        public uint id
        {
            get { return m_unId; }
            set { m_unId = value; }
        }

        public int Index
        {
            get { return m_list != null ? m_list.m_listRows.IndexOf(this) : -1; }
        }

        /// <summary>
        /// Any path under the row answers with a widget, made once per path.
        /// </summary>
        public IXUIObject GetUIObject(string path)
        {
            XUIWidget child = null;
            if (!m_dicChildren.TryGetValue(path, out child))
            {
                child = Create(path, transform);
                m_dicChildren.Add(path, child);
            }
            return child;
        }

        /// <summary>
        /// The widgets under this row, by path, for the host's screen.
        /// </summary>
        public IEnumerable<KeyValuePair<string, XUIWidget>> Children
        {
            get { return m_dicChildren; }
        }

        public void SetText(string path, string strText)
        {
            (GetUIObject(path) as XUIWidget).SetText(strText);
        }

        public void SetSprite(string path, string strSprite)
        {
            (GetUIObject(path) as XUIWidget).SetSprite(strSprite);
        }

        public void SetVisible(string path, bool bVisible)
        {
            GetUIObject(path).SetVisible(bVisible);
        }
        #endregion

        private string m_strText = "";
        private string m_strSprite = "";
        private Color m_color = Color.white;
        private float m_fValue = 0f;
        private bool m_bChecked = false;
        private bool m_bEnable = true;

        private ButtonClickEventHandler m_clickHandler = null;
        private ButtonPressEventHandler m_pressDownHandler = null;
        private ButtonPressEventHandler m_pressUpHandler = null;
        private DragEventHandler m_dragHandler = null;
        private CheckBoxOnCheckEventHandler m_checkHandler = null;

        private List<XUIWidget> m_listRows = new List<XUIWidget>();
        private int m_nPrefabRows = 0;
        private int m_nSelectedIndex = -1;
        private ListSelectEventHandler m_listSelectHandler = null;

        private XUIWidget m_list = null;
        private uint m_unId = 0;
        private Dictionary<string, XUIWidget> m_dicChildren = new Dictionary<string, XUIWidget>();
    }
}
