/*
 * Init registers a callback with the platform plugin that adds 100 coins to the user's base data
 * on each reported successful share.
 */
using Common;
using Client.Data.User;
using norleTia.Platform;
using UILib.Export;
using UnityEngine;

/// <summary>
/// 分享管理器
/// </summary>
public class ShareManager : Singleton<ShareManager> {
	public void Init()
	{
		PluginToolWrapper.singleton.RegisterShareSuccessCallBack (ShareSuccessCallBack);
	}

	private void ShareSuccessCallBack()
	{
		UserDataCenter.singleton.BaseData.coin += 100;
	}
}
