/*
 * Boots and drives the client from UnityGameEntry's engine callbacks. Awake sets up logging, the
 * plugin tool and platform config. Start then initializes the config, data, camera, audio and
 * scene managers in order and switches the game state machine to the main state. Each frame,
 * Update ticks the plugin tool, UI, input and state machine in that order, and FixedUpdate ticks
 * the UI. Scene changes go through Application.LoadLevel, and the loaded-level notice is passed on
 * to GameSceneManager.
 */
using UnityEngine;
using System;
using Common;
using Utility.Export;
using Game;
using Game.Data;
using Config;
using Client.UI;
using Client.Player;
using Client.Act;
using Client.Data;
using Client.GameMain;
using Client.Pack;
using Client.Scene;
using norleTia.Platform;
using norleTia.Audio;

public class ClientMain : Singleton<ClientMain>
{
    private IXLog m_log = XLog.GetLog<ClientMain>();
    public void Awake()
    {
        XLog.Init();

        // A failed plugin init is only logged, and startup continues.
        if(!PluginToolWrapper.singleton.Init())
        {
            m_log.Error("false == PluginToolWrapper.singleton.Init()");
        }
        else
        {
            m_log.Debug("PluginToolWrapper Init Success!");
        }

		PlatformConfig.singleton.Init();
    }

    public void Start()
    {
        Init();
    }

    protected void Init()
    {
		// The config and data managers come before the camera, audio and scene managers, and all
		// of them run before the state change below.
		NameConfigMgr.singleton.Init();
		ConfigManager.singleton.Init();
        DataManager.singleton.Init();
		// 相机初始化
		CameraManager.singleton.Init();
		AudioManager.singleton.Init();
		GameSceneManager.singleton.Init();
        OnLoadAllResFinished(true);
    }

    private void OnLoadAllResFinished(bool bSuccess)
    {
        if (bSuccess)
        {
            GameStateMachine.GetInstance().ChangeState(EnumStateType.GameStateMain);
        }
        else
        {
            m_log.Error("OnLoadAllResFinished() Error!");
        }
    }

    public void Update()
    {
        // One try covers all four calls, so an exception in one skips the calls after it for that
        // frame.
        try
        {
            PluginToolWrapper.singleton.Update();
            UIManager.singleton.Update();
            InputManager.singleton.Update();
            GameStateMachine.GetInstance().Run();
        }
        catch (Exception ex)
        {
            m_log.Fatal(ex.ToString());
        }
    }

    public void FixedUpdate()
    {
        UIManager.singleton.FixedUpdate();
    }

    public void EnterScene(string strSceneName)
    {
        m_log.Debug("EnterScene:"+ strSceneName);

        loadScene(strSceneName);
    }

    private void loadScene(string strSceneName)
    {
        // The level is named by string; once it loads, Unity's OnLevelWasLoaded reaches
        // OnLevelWasLoaded below through UnityGameEntry.
        Application.LoadLevel(strSceneName);
    }

    public void OnLevelWasLoaded(int level)
    {
		GameSceneManager.singleton.OnLevelWasLoaded(level);
    }

    public void OnLoginOut()
    {
    }

    public void Exit()
    {
        UIManager.singleton.Clear();
        Application.logMessageReceived -= LogCallback;
	}

	private void LogCallback(string condition, string stackTrace, LogType type)
	{
		// Log goes to Debug, Warning and Assert to Error, and Exception to Fatal; any other type
		// is dropped.
		switch (type)
		{
			case LogType.Log:
				m_log.Debug("[" + type.ToString() + "]" + condition + " " + stackTrace);
				break;
			case LogType.Error:
				m_log.Error("[" + type.ToString() + "]" + condition + " " + stackTrace);
				break;
			case LogType.Warning:
				m_log.Error("[" + type.ToString() + "]" + condition + " " + stackTrace);
				break;
			case LogType.Assert:
				m_log.Error("[" + type.ToString() + "]" + condition + " " + stackTrace);
				break;
			case LogType.Exception:
				m_log.Fatal("[" + type.ToString() + "]" + condition + " " + stackTrace);
				break;
			default:
				break;
		}
	}

    private void OnApplicationIsNotInEnginshDirCallBack(bool Result)
    {
        Application.Quit();
    }

}
