/*
 * Declares the interfaces game code uses to work with UI controls. A shared IXUIObject base covers
 * visibility and cached transform and game object, with one derived interface per control kind.
 * Controls report input through the delegates here, passing themselves or the chosen item as the
 * argument, and the bool result says whether the handler consumed the event. ITweenHelper,
 * IMouseOrTouch and IXUITool cover animation, touch state and UI-wide helpers, and UIManager
 * reaches the UI library only through IXUITool.
 */
using UnityEngine;

namespace Client.UI.UICommon
{
	#region 事件处理函数
	// 返回 true 表示事件已处理

	/// <summary>
	/// 点击
	/// </summary>
	public delegate bool ButtonClickEventHandler(IXUIObject uiObject);

	/// <summary>
	/// 按下与抬起
	/// </summary>
	public delegate bool ButtonPressEventHandler(IXUIObject uiObject);

	/// <summary>
	/// 拖动，delta 为本次移动的屏幕距离
	/// </summary>
	public delegate bool DragEventHandler(IXUIObject uiObject, Vector2 delta);

	/// <summary>
	/// 列表选中一项
	/// </summary>
	public delegate bool ListSelectEventHandler(IXUIListItem uiListItem);

	/// <summary>
	/// 复选框勾选变化
	/// </summary>
	public delegate bool CheckBoxOnCheckEventHandler(IXUICheckBox uiCheckBox);

	/// <summary>
	/// 动画播放结束
	/// </summary>
	public delegate void TweenFinishedEventHandler();
	#endregion

	/// <summary>
	/// 所有界面控件的基础接口，事件处理函数收到的也是它
	/// </summary>
	public interface IXUIObject
	{
		Transform CachedTransform { get; }
		GameObject CachedGameObject { get; }
		void SetVisible(bool bVisible);
		bool IsVisible();
	}

	public interface IXUIButton : IXUIObject
	{
		void RegisterClickEventHandler(ButtonClickEventHandler handler);
		/// <summary>
		/// Press-down and press-up share the ButtonPressEventHandler signature, so one handler
		/// method can serve both and tell them apart only by which registration it was given.
		/// </summary>
		void RegisterPressDownEventHandler(ButtonPressEventHandler handler);
		void RegisterPressUpEventHandler(ButtonPressEventHandler handler);
		/// <summary>
		/// false 时按钮不响应输入
		/// </summary>
		void SetEnable(bool bEnable);
	}

	public interface IXUILabel : IXUIObject
	{
		void SetText(string strText);
		string GetText();
		Color Color { get; set; }
		float Alpha { set; }
		/// <summary>
		/// 文字的大小，以字号为单位
		/// </summary>
		Vector2 RelativeSize { get; }
	}

	public interface IXUISprite : IXUIObject
	{
		void SetSprite(string strSprite);
		Color Color { get; set; }
		float Alpha { set; }
		void SetFillAmount(float fAmount);
		/// <summary>
		/// 图片的像素区域
		/// </summary>
		Rect outer { get; }
		/// <summary>
		/// Sprites take the same click and press handlers as buttons, and also a drag handler that
		/// receives the screen delta.
		/// </summary>
		void RegisterClickEventHandler(ButtonClickEventHandler handler);
		void RegisterPressDownEventHandler(ButtonPressEventHandler handler);
		void RegisterPressUpEventHandler(ButtonPressEventHandler handler);
		void RegisterDragEventHandler(DragEventHandler handler);
	}

	public interface IXUIList : IXUIObject
	{
		int Count { get; }
		/// <summary>
		/// 越界返回 null
		/// </summary>
		IXUIListItem GetItemByIndex(int nIndex);
		IXUIListItem AddListItem();
		void DelItem(IXUIListItem uiListItem);
		void Clear();
		/// <summary>
		/// 重新排列
		/// </summary>
		void Refresh();
		void SetSize(int nWidth, int nHeight);
		/// <summary>
		/// Selection can be set either by a list item's id value or by its position.
		/// </summary>
		void SetSelectedItemById(uint unId);
		void SetSelectedIndex(int nIndex);
		int GetSelectedIndex();
		/// <summary>
		/// 没有选中项时返回 null
		/// </summary>
		IXUIListItem GetSelectedItem();
		void RegisterListSelectEventHandler(ListSelectEventHandler handler);
	}

	public interface IXUIListItem : IXUIObject
	{
		/// <summary>
		/// id is a value the caller assigns and can change; Index is the item's position and is
		/// read-only.
		/// </summary>
		uint id { get; set; }
		int Index { get; }
		/// <summary>
		/// path 为相对于列表项的路径
		/// </summary>
		IXUIObject GetUIObject(string path);
		/// <summary>
		/// These helpers address a child by a path relative to the item, the same way GetUIObject
		/// does.
		/// </summary>
		void SetText(string path, string strText);
		void SetSprite(string path, string strSprite);
		void SetVisible(string path, bool bVisible);
	}

	public interface IXUIProgress : IXUIObject
	{
		float value { get; set; }
	}

	public interface IXUIScrollBar : IXUIObject
	{
		float value { get; set; }
	}

	public interface IXUIInput : IXUIObject
	{
		string GetText();
		void SetText(string strText);
		void RegisterClickEventHandler(ButtonClickEventHandler handler);
	}

	public interface IXUICheckBox : IXUIObject
	{
		/// <summary>
		/// Only reading is offered; the interface has no setter for the check state, and changes
		/// are reported through the OnCheck handler.
		/// </summary>
		bool bChecked { get; }
		void RegisterOnCheckEventHandler(CheckBoxOnCheckEventHandler handler);
	}

	public interface IXUIPicture : IXUIObject
	{
	}

	public interface IXUIGroup : IXUIObject
	{
	}

	/// <summary>
	/// 控件上的动画组件
	/// </summary>
	public interface ITweenHelper
	{
		void SetEnable(bool bEnable);
		bool IsEnable();
		bool IsError();
		/// <summary>
		/// true plays the tween forward, false plays it backward.
		/// </summary>
		void Play(bool bForward);
		/// <summary>
		/// 回到动画开始
		/// </summary>
		void Reset();
		/// <summary>
		/// 每次注册都会追加一个
		/// </summary>
		void RegisterFinishedEventHandler(TweenFinishedEventHandler handler);
	}

	/// <summary>
	/// 当前的鼠标或触摸
	/// </summary>
	public interface IMouseOrTouch
	{
		Vector2 Pos { get; }
		/// <summary>
		/// 按下以来的总移动
		/// </summary>
		Vector2 TotalDelta { get; }
	}

	/// <summary>
	/// UI 根节点上的界面库工具，UIManager 通过它访问触摸、界面相机和动画
	/// </summary>
	public interface IXUITool
	{
		/// <summary>
		/// UIManager forwards these members and substitutes null, -1 or false while no tool has
		/// been set.
		/// </summary>
		IMouseOrTouch CurrentTouch { get; }
		int CurrentTouchID { get; }
		bool IsAnyTouchInUI { get; }
		Camera UICamera { get; }
		void ShowTooltip(string strText, bool bShow);
		void BeginTweenPosition(GameObject go, float duration, Vector3 pos);
		void BeginTweenScale(GameObject go, float duration, Vector3 scale);
	}
}
