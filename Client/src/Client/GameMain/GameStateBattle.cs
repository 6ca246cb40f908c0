/*
 * Battle state. On entry it registers a scene-loaded handler and plays battle music. It then
 * either hands control to the tutorial, or shows loading, initialises players and spawns the local
 * role with a random type. When a scene finishes loading, SceneLoadedEvent initialises items,
 * starts a timed game from config, hides loading and shows the battle HUD dialogs. Run ticks the
 * item, player, role and tutorial managers. Exit detaches the handler, clears players and items,
 * closes logic dialogs and loads the start scene. The hooks are virtual so GameStateTutorial can
 * override them.
 */
using System;
using Common;
using Client.StateMachine;
using Client.Scene;
using Client.Item;
using Client.Player;
using Client.UI;
using Client.BattleTip;
using UnityEngine;
using Client.Tutorial;
using Client.UI.UICommon;
using norleTia.Audio;
using Client.Game.LogicMoudle.ReplayKit;

namespace Client.GameMain
{
    class GameStateBattle : IState
    {
        virtual public void Enter()
        {
            XLog.Log.Debug("GameStateGameMain:OnEnter_Start");
            Singleton<GameSceneManager>.singleton.RegisterSceneLoadedEvent(SceneLoadedEvent);
            Singleton<AudioManager>.singleton.PlayMusic("music_scene");

            // The tutorial branch runs only when tutorial state is on and auto-test is off. In
            // that branch, players are not initialised and loading is not shown.
            if (Singleton<TutorialManager>.singleton.IsTutorialState && !GameBehaviour.Instance.autoTest)
            {
                Singleton<TutorialManager>.singleton.ChangeTutorialState(Common.EnumTutorialState.eState_ModeBasis);
            }
            else
            {
                DlgLoading.singleton.SetVisible(true);
                Singleton<PlayerManager>.singleton.Init();
                // Integer Random.Range excludes the maximum, so playerTypeId is 1, 2 or 3.
                int playerTypeId = UnityEngine.Random.Range(1, 4);
                Singleton<PlayerRole>.singleton.Born(playerTypeId);
                // Resets the per-battle message counter.
                Singleton<BattleTipInfoManager>.singleton.SendMessageCount = 0;
                XLog.Log.Debug("GameStateGameMain:OnEnter_End");
            }
        }

        virtual public void Exit()
        {
            // The handler is detached before LoadScene below, so it is no longer registered when
            // the start scene load completes.
            Singleton<GameSceneManager>.singleton.UnRegisterSceneLoadedEvent(SceneLoadedEvent);
            Singleton<PlayerManager>.singleton.DeleteAll();
            Singleton<ItemManager>.singleton.DeleteAll();
            UIManager.singleton.CloseAllDlg(CloseMask.Mask_Logic);
            Singleton<GameSceneManager>.singleton.LoadScene(Client.Scene.EnumScene.StartScene, UnityEngine.SceneManagement.LoadSceneMode.Single);
            DlgHeadInfo.singleton.UnLoad();
            //重置相关数据
            Singleton<PlayerRole>.singleton.StopGameTimeProgress();
        }

        virtual public void Run()
        {
            Singleton<ItemManager>.singleton.Update();
            Singleton<PlayerManager>.singleton.Update();
            Singleton<PlayerRole>.singleton.Update();
            Singleton<TutorialManager>.singleton.Update();
        }

        private void SceneLoadedEvent(int sceneId)
        {
            Singleton<ItemManager>.singleton.Init();
            // The game length passed to GameStart comes from the loaded config data.
            Singleton<PlayerRole>.singleton.GameStart(Singleton<Config.ConfigManager>.singleton.MyConfigData.GameTime);
            DlgLoading.singleton.SetVisible(false);
            DlgBattleInfo.singleton.Load();
            DlgBattleInfo.singleton.SetVisible(true);
            DlgKillShow.singleton.SetVisible(true);

            DlgControl.singleton.SetVisible(true);
            DlgJoyStick.singleton.SetVisible(true);
            DlgHeadInfo.singleton.SetVisible(true);
            DlgMiniMap.singleton.SetVisible(true);
            // The replay dialog is shown only where replay recording is reported as supported.
            if (Singleton<ReplayKitManager>.singleton.IsSupportReplayKit)
                DlgReplayKit.singleton.SetVisible(true);
        }
    }
}
