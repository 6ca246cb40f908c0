// Stand-in for the maker's UI library (an NGUI-based widget library): the tool component on the
// UI root (found by GetComponent("XUITool")), which holds the UI camera, the current touch that
// the widgets' host events set, the tooltip, and begins position/scale tweens.
using UnityEngine;
using Client.UI.UICommon;
using UILib.XContainer;
using UILib.XUIExt;

namespace UILib
{
    public class XUITool : MonoBehaviour, IXUITool
    {
        public IMouseOrTouch CurrentTouch
        {
            get { return s_currentTouch; }
        }

        /// <summary>
        /// Every touch the host delivers is the left mouse button.
        /// </summary>
        public int CurrentTouchID
        {
            get { return -1; }
        }

        public bool IsAnyTouchInUI
        {
            get { return s_currentTouch != null; }
        }

        /// <summary>
        /// The camera under the UI root, made when first asked for. Nothing is drawn here, so it
        /// stays disabled and Camera.main never takes it.
        /// </summary>
        public Camera UICamera
        {
            get
            {
                if (null == m_camera)
                {
                    GameObject go = new GameObject("Camera");
                    go.transform.parent = transform;
                    m_camera = go.AddComponent<Camera>();
                    m_camera.enabled = false;
                }
                return m_camera;
            }
        }

        // The tooltip is the renderer's to draw; nothing here shows it.
        public void ShowTooltip(string strText, bool bShow)
        {
        }

        public void BeginTweenPosition(GameObject go, float duration, Vector3 pos)
        {
            XUITweenTo.Begin<XUITweenPosition>(go, duration, pos);
        }

        public void BeginTweenScale(GameObject go, float duration, Vector3 scale)
        {
            XUITweenTo.Begin<XUITweenScaleTo>(go, duration, scale);
        }

        /// <summary>
        /// A press starts a touch at the pressed widget's screen point; its finger stays on the
        /// screen (Input's touches) until that widget is released.
        /// </summary>
        internal static void BeginTouch(XUIObjectBase widget, Vector3 worldPos)
        {
            Vector2 pos = Vector2.zero;
            if (s_tool != null)
            {
                Vector3 screen = s_tool.UICamera.WorldToScreenPoint(worldPos);
                pos = new Vector2(screen.x, screen.y);
            }
            s_currentTouch = new XUITouch(pos);
            s_currentFinger = 0;
            while (s_fingers.ContainsValue(s_currentFinger))
            {
                s_currentFinger++;
            }
            s_fingers[widget] = s_currentFinger;
            Engine.SetTouch(s_currentFinger, pos, true);
        }

        internal static void DragTouch(Vector2 delta)
        {
            if (null == s_currentTouch)
            {
                s_currentTouch = new XUITouch(Vector2.zero);
            }
            s_currentTouch.Pos += delta;
            s_currentTouch.TotalDelta += delta;
            if (s_currentFinger >= 0)
            {
                Engine.SetTouch(s_currentFinger, s_currentTouch.Pos, true);
            }
        }

        internal static void EndTouch(XUIObjectBase widget)
        {
            int finger;
            if (s_fingers.TryGetValue(widget, out finger))
            {
                Engine.SetTouch(finger, Vector2.zero, false);
                s_fingers.Remove(widget);
            }
            s_currentTouch = null;
            s_currentFinger = -1;
        }

        private void Awake()
        {
            s_tool = this;
        }

        private static XUITool s_tool = null;
        private static XUITouch s_currentTouch = null;
        private static int s_currentFinger = -1;
        private static readonly System.Collections.Generic.Dictionary<XUIObjectBase, int> s_fingers = new System.Collections.Generic.Dictionary<XUIObjectBase, int>();
        private Camera m_camera = null;
    }
}

namespace UILib.XContainer
{
    public class XUITouch : IMouseOrTouch
    {
        public XUITouch(Vector2 pos)
        {
            Pos = pos;
            TotalDelta = Vector2.zero;
        }

        public Vector2 Pos { get; set; }
        public Vector2 TotalDelta { get; set; }
    }
}

