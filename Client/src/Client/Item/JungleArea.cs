/*
 * A trigger area that sets a player's added speed to the configured jungle value on entry and
 * resets it to 0 on exit. Only colliders whose object carries PlayerBehaviour are affected, and
 * the entry sound plays only for the role player.
 */
using UnityEngine;
using Client.Common;
using Client.Player;
using Client.Scene;
using Config;
using Client.Effect;
using norleTia.Audio;
using Common;

namespace Client.Item
{
    internal class JungleArea : AreaBehaviour
    {
        public override void OnTriggerEnter(Collider other)
        {
            base.OnTriggerEnter(other);
            PlayerBehaviour playerBehaviour = other.transform.GetComponent<PlayerBehaviour>();
            if (null == playerBehaviour)
            {
                return;
            }
            if (playerBehaviour.PlayerBase.IsRole)
            {
                AudioManager.singleton.Play("area_speed");
            }
            playerBehaviour.PlayerBase.ChangeAddedSpeed(ConfigManager.singleton.GetJungleSpeed(),0);
        }

        public override void OnTriggerExit(Collider other)
        {
            base.OnTriggerExit(other);
            PlayerBehaviour playerBehaviour = other.transform.GetComponent<PlayerBehaviour>();
            if (null == playerBehaviour)
            {
                return;
            }
            // Sets the speed to 0 rather than to the value the player had before entering.
            playerBehaviour.PlayerBase.ChangeAddedSpeed(0,0);
        }
    }
}
