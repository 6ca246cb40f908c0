/*
 * Singleton with no members of its own.
 */
using Common;
using UILib;
using Utility.Export;
using Client.Data.User;

namespace Client.GameMain
{
    class GameStateManager : Singleton<GameStateManager>
    {
    }
}
