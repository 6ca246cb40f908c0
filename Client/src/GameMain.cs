/*
 * Runs client start-up and the per-frame loop. Awake sets up logging, the plugin wrapper and
 * platform config. Start then calls Init, which initializes base managers, then logic modules, and
 * switches the game state machine to its main state. Update and FixedUpdate forward each tick to
 * the plugin wrapper, UI, input and state machine, and Exit clears the UI manager.
 */
using Client.Data;
using Config;
using Client.Game.LogicMoudle.ReplayKit;
using Common;
using Client.GameMain;
using Client.Scene;
using Client.UI;
using Game.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using UILib.Export;
using UnityEngine;
using Client.Data.GameConfig;
using Client.Data.User;
using norleTia.Audio;
using norleTia.Platform;
using Client.Game.LogicMoudle.PeripheralSystem.FreeCoin;

public class GameMain : Singleton<GameMain>
{
    public void Awake()
    {
        XLog.Init();
        // A failed plugin init is only logged, and start-up continues with platform config either
        // way.
        if (false == PluginToolWrapper.singleton.Init())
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

    #region LifeCycle

    protected void Init()
    {
        BaseMouduleInit();
        LogicMoudleInit();

        // This call passes true directly, so the state change happens in the same call as module
        // init, without waiting for the delay coroutines below.
        OnLoadAllResFinished(true);
        Debug.Log("=======GAMEMAIN init success==========");
    }

    /// <summary>
    /// After delayTime seconds, this hides and unloads the health advice, hides the splash, then
    /// enters the main state. For example, DelayShowHealthAdvice(1.0f) shows the advice at 1 s and
    /// starts this coroutine with 2.0f, which switches state at 3 s.
    /// </summary>
    IEnumerator DelayOnLoadResFinish(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        DlgHealthAdvice.singleton.SetVisible(false);
        DlgHealthAdvice.singleton.UnLoad();
        DlgSplash.singleton.SetVisible(false);

        OnLoadAllResFinished(true);
    }

    IEnumerator DelayShowHealthAdvice(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);      
        DlgHealthAdvice.singleton.SetVisible(true);

        GameBehaviour.Instance.StartCoroutine(DelayOnLoadResFinish(2.0f));
    }

    void BaseMouduleInit()
    {
        LanguageManager.singleton.Init();
        NameConfigMgr.singleton.Init();
        SensitiveNameConfigMgr.singleton.Init();
        ConfigManager.singleton.Init();
        DataManager.singleton.Init(); 
        CameraManager.singleton.Init();
        AudioManager.singleton.Init();
        GameSceneManager.singleton.Init();
        UserDataCenter.singleton.Init();
        XLog.Log.Debug("=====BaseMoudule Init success=========");
    }

    /// <summary>
    /// 初始化逻辑模块
    /// </summary>
    void LogicMoudleInit()
    {
        ReplayKitManager.singleton.Init();
        ShareManager.singleton.Init();
        FreeCoinManager.singleton.Init();
        XLog.Log.Debug("=====LogicMoudleInit Init success=========");
    }

    void OnLoadAllResFinished(bool bSuccess)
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
        // Exceptions are caught and logged as fatal, so one failing call skips the rest of this
        // frame's updates, including the timer, but the next frame runs again.
        try
        {
            PluginToolWrapper.singleton.Update();
            Client.UI.UIManager.singleton.Update();
            InputManager.singleton.Update();
            GameStateMachine.GetInstance().Run();
            m_RewardVideoTimer += Time.deltaTime;
        }
        catch(System.Exception err)
        {
            m_log.Fatal(err.ToString());
        }
    }

    public void FixedUpdate()
    {
        Client.UI.UIManager.singleton.FixedUpdate();
    }

    public void OnLevelWasLoaded(int level)
    {
        GameSceneManager.singleton.OnLevelWasLoaded(level);
    }

    public void Exit()
    {
        Client.UI.UIManager.singleton.Clear();
    }
    #endregion LifeCycle

    private float m_RewardVideoTimer = 0;

    private Utility.Export.IXLog m_log = XLog.GetLog<GameMain>();

    public bool autoTest = false;
}
