using System;
using System.Collections.Generic;
using System.Reflection;
using Client.Data.User;
using norleTia.Audio;
using norleTia.Platform;
using UnityEngine;
using Xunit;

/// <summary>
/// [platform]: ads, share and analytics through PluginToolWrapper, and the sound switch.
/// </summary>
[Collection("Game")]
public class PlatformTests
{
	[Fact]
	public void RewardedVideoRunsItsCallbackOnceOnTheNextUpdate()
	{
		int paid = 0;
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
	public void ShareRunsTheShareCallback()
	{
		int coin = UserDataCenter.singleton.BaseData.coin;
		try
		{
			PluginToolWrapper.singleton.ShowSharePlatformList();
			GameFixture.Run("wait 0.1");
			Assert.Equal(coin + 100, UserDataCenter.singleton.BaseData.coin);
		}
		finally
		{
			UserDataCenter.singleton.BaseData.coin = coin;
		}
	}

	[Fact]
	public void ToggleUMEventInFirstSendsOnce()
	{
		string key = "unit_first_" + Guid.NewGuid().ToString("N");
		List<string> sent = new List<string>();
		Application.LogCallback onLog = (text, stack, type) => { if (text.EndsWith("ToggleUMEvent:unit_event")) sent.Add(text); };
		Application.logMessageReceived += onLog;
		PluginToolWrapper.singleton.ToggleUMEventInFirst("unit_event", key);
		PluginToolWrapper.singleton.ToggleUMEventInFirst("unit_event", key);
		Application.logMessageReceived -= onLog;
		Assert.Single(sent);
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		PlayerPrefs.DeleteKey(key);
	}

	[Fact]
	public void AudioHonoursTheMuteSwitch()
	{
		AudioManager audio = AudioManager.singleton;
		AudioSource effect = Source("m_audioEffect"), music = Source("m_audioMusic");
		bool muted = audio.IsMuted;
		string song = music.clip != null ? music.clip.name : null;
		try
		{
			foreach (bool mute in new bool[] { true, false })
			{
				audio.IsMuted = mute;
				audio.Play("win");
				audio.PlayMusic("music_scene");
				Assert.True(effect.isPlaying && music.isPlaying);
				Assert.Equal("win", effect.clip.name);
				Assert.Equal("music_scene", music.clip.name);
				Assert.Equal(mute, effect.mute);
				Assert.Equal(mute, music.mute);
			}
		}
		finally
		{
			audio.IsMuted = muted;
			if (song != null)
			{
				audio.PlayMusic(song);
			}
		}
	}

	private static AudioSource Source(string field)
	{
		return (AudioSource)typeof(AudioManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AudioManager.singleton);
	}
}
