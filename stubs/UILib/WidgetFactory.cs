// Stand-in for the maker's UI library (an NGUI-based widget library): the factory that the
// dialog behaviours fall back to when a widget is missing from the dialog's prefab.
using Client.UI.UICommon;
using UILib.XUIExt;

namespace UILib.Export
{
    public static class WidgetFactory
    {
        /// <summary>
        /// Rows a list holds before any AddListItem: the rows the dialogs' prefab lists carry
        /// (the start screen's three levels, the top three of the score boards).
        /// </summary>
        private const int PrefabListRows = 3;

        /// <summary>
        /// A widget that is not part of any dialog's layout, never null. It implements every
        /// widget interface, so T only picks its name and, for a list, its prefab rows.
        /// </summary>
        public static T CreateWidget<T>() where T : class, IXUIObject
        {
            XUIWidget widget = XUIWidget.Create(typeof(T).Name.Substring("IXUI".Length), null);
            if (typeof(T) == typeof(IXUIList))
            {
                for (int i = 0; i < PrefabListRows; i++)
                {
                    widget.AddListItem();
                }
            }
            return widget as T;
        }
    }
}
