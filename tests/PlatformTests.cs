/*
 * Checks PluginToolWrapper's rewarded video and first-time analytics events in the running game.
 * The reward callback is counted after a short wait supplies the next update, and the analytics
 * call is counted through the log lines it writes.
 */
using System;
using System.Collections.Generic;
using norleTia.Platform;
using UnityEngine;
using Xunit;

/// <summary>
/// Ads and analytics through PluginToolWrapper.
/// </summary>
[Collection("Game")]
public class PlatformTests
{
	[Fact]
	public void RewardedVideoRunsItsCallbackOnceOnTheNextUpdate()
	{
		int paid = 0;
		// paid stays 0 right after the show, so the callback must not run inside it. After one
		// update it has run exactly once.
		PluginToolWrapper.singleton.RegisterHeyzapSDKWatchRewardVideoAdSuccessCallBack(() => paid++);
		PluginToolWrapper.singleton.HeyzapSDK_ShowRewardVideoAd();
		Assert.Equal(0, paid);
		GameFixture.Run("wait 0.1");
		Assert.Equal(1, paid);
		// a show with nothing registered pays nothing
		PluginToolWrapper.singleton.HeyzapSDK_ShowRewardVideoAd();
		GameFixture.Run("wait 0.1");
		Assert.Equal(1, paid);
	}

	[Fact]
	public void ToggleUMEventInFirstSendsOnce()
	{
		// A new key per run keeps a flag left in PlayerPrefs from stopping the first call.
		string key = "unit_first_" + Guid.NewGuid().ToString("N");
		List<string> sent = new List<string>();
		Application.LogCallback onLog = (text, stack, type) => { if (text.EndsWith("ToggleUMEvent:unit_event")) sent.Add(text); };
		Application.logMessageReceived += onLog;
		// Of two calls with the same key only the first sends, and it stores 1 under the key; the
		// key is deleted afterwards.
		PluginToolWrapper.singleton.ToggleUMEventInFirst("unit_event", key);
		PluginToolWrapper.singleton.ToggleUMEventInFirst("unit_event", key);
		Application.logMessageReceived -= onLog;
		Assert.Single(sent);
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		PlayerPrefs.DeleteKey(key);
	}
}
