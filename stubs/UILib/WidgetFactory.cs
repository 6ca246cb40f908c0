// Stand-in for the maker's UI library (an NGUI-based widget library): the factory that the
// dialog behaviours fall back to when a widget is missing from the dialog's prefab.
using Client.UI.UICommon;
using UILib.XUIExt;
using UnityEngine;

namespace UILib.Export
{
    public static class WidgetFactory
    {
        /// <summary>
        /// Rows a list's prefab carries when code reads it by count or index (the start screen's
        /// three levels, the top three of the score boards); see XUIWidget.PrefabRows.
        /// </summary>
        private const int PrefabListRows = 3;

        private static int s_nCreated = 0;

        /// <summary>
        /// A widget that is not part of any dialog's layout, never null. It implements every
        /// widget interface, so T only picks its name and, for a list, its prefab rows. Like a
        /// widget of a prefab it has a parent node (code turns or moves a widget's parent).
        /// </summary>
        public static T CreateWidget<T>() where T : class, IXUIObject
        {
            string name = typeof(T).Name.Substring("IXUI".Length);
            GameObject parent = new GameObject(name + "Parent");
            Object.DontDestroyOnLoad(parent);
            // Each in its own place, one unit apart, as a layout spreads its widgets.
            parent.transform.position = new Vector3(s_nCreated++, 0f, 0f);
            XUIWidget widget = XUIWidget.Create(name, parent.transform);
            if (typeof(T) == typeof(IXUIList))
            {
                widget.PrefabRows = PrefabListRows;
            }
            return widget as T;
        }
    }
}
