/*
 * Non-generic view of a dialog, which UIManager stores by fileName to update, hide and unload
 * dialogs of any type.
 */
namespace Client.UI.UICommon
{
	/// <summary>
	/// 对话框的非泛型接口，UIManager 用它管理所有已加载的对话框
	/// </summary>
	public interface IXUIDlg
	{
		string fileName { get; }
		uint Type { get; }
		int layer { get; }
		bool IsPersist { get; }
		DlgBehaviourBase uiBehaviour { get; }
		bool IsVisible();
		void SetVisible(bool bIsVisible);
		void Refresh();
		void Update();
		void FixedUpdate();
		void UnLoad();
	}
}
