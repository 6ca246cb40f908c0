/*
 * Moves the game from login into battle. SetPlayerName stores the nickname in the user data
 * singleton. StartBattle loads the level for the battle type, flags tutorial mode for players who
 * have not finished the tutorial, and switches the game state machine to the battle state.
 */
using Client.Data.User;
using Client.Scene;
using Client.Tutorial;
using Common;
using norleTia.Platform;
using UnityEngine;

namespace Client.GameMain
{
    /// <summary>
    /// 游戏从登陆到战斗阶段的管理类
    /// </summary>
    public class LoginManager : Singleton<LoginManager>
    {
        public  void SetPlayerName(string nickName)
        {
            Singleton<UserDataCenter>.singleton.BaseData.name = nickName;
        }

        public void StartBattle(EnumBattleType battleType)
        {
            switch (battleType)
            {
                // Each type loads its own level, replacing the current scene. Other values load
                // nothing, but the state change below still happens.
                case EnumBattleType.NormalBattle:
                    Singleton<GameSceneManager>.singleton.LoadScene(EnumScene.BattleLevel1, UnityEngine.SceneManagement.LoadSceneMode.Single);
                    break;
                case EnumBattleType.HardBattle:
                    Singleton<GameSceneManager>.singleton.LoadScene(EnumScene.BattleLevel2, UnityEngine.SceneManagement.LoadSceneMode.Single);
                    break;
            }
            if (!Singleton<UserDataCenter>.singleton.BaseData.isTutorialFinish)
            {
                Singleton<PluginToolWrapper>.singleton.ToggleUMEvent("event_tutorial");
                Singleton<TutorialManager>.singleton.IsTutorialState = true;
                GameStateMachine.GetInstance().ChangeState(EnumStateType.GameStateBattle);
            }
            else
                GameStateMachine.GetInstance().ChangeState(EnumStateType.GameStateBattle);
        }
    }
}
