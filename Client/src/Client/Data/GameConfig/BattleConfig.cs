/*
 * Holds fixed battle settings as static read-only values shared game-wide.
 */
using UnityEngine;
namespace Client.Data.GameConfig
{
    public class BattleConfig
    {
        public static readonly int MaxLife = 3;//最大命数


    }

    
}
