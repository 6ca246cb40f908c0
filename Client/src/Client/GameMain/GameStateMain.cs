/*
 * Main-menu state. Enter shows the start dialog, loads the control, joystick and kill dialogs,
 * enables camera following and plays menu music. Exit closes view dialogs, copies the stored user
 * name onto the player role and stops its game timer. Run does nothing.
 */
using UnityEngine;
using Common;
using Client.UI;
using Client.StateMachine;
using Client.UI.UICommon;
using norleTia.Audio;

namespace Client.GameMain
{
    class GameStateMain : IState
    {
        public void Enter()
        {
            DlgGameStart.singleton.SetVisible(true);
            DlgControl.singleton.Load();
            DlgJoyStick.singleton.Load();
            DlgKillShow.singleton.Load();
            Singleton<CameraManager>.singleton.SetUpdatePosition(true);
            Singleton<AudioManager>.singleton.PlayMusic("music_main");
        }

        public void Exit()
        {
            UIManager.singleton.CloseAllDlg(CloseMask.Mask_View);
            // Requires UserDataCenter's BaseData to be filled before this state is left.
            Singleton<Player.PlayerRole>.singleton.Name = Singleton<Data.User.UserDataCenter>.singleton.BaseData.name;
            Singleton<Player.PlayerRole>.singleton.StopGameTimeProgress();
        }

        public void Run()
        {
        }
    }
}
