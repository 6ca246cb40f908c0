namespace Client.UI.UICommon
{
	/// <summary>
	/// 对话框类型（DlgBase.Type）
	/// </summary>
	public enum UIType : uint
	{
		Panel = 1,      // 主界面上的面板，离开主界面时关闭
		Fixed = 2,      // 战斗结算界面
	}

	public enum EUIDlgType : uint
	{
		Default = 0,
	}

	public enum DialogType : uint
	{
		Banner = 3,     // 教学提示条
	}

	/// <summary>
	/// UIManager.CloseAllDlg 关闭哪些对话框
	/// </summary>
	public enum CloseMask
	{
		Mask_View,      // 只关闭 UIType.Panel 类型的对话框
		Mask_Logic,     // 关闭所有非常驻对话框
	}
}
