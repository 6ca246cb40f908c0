using System.Collections.Generic;
using Common;
using Client.Common;
using Client.GameMain;
using Client.Player;
using Client.UI;
using UnityEngine;

namespace Client.BattleTip
{
    /// <summary>
    /// 战斗提示: turns each kill into a notice for DlgKillShow and counts the notices of the match.
    /// The title is the killer's streak name (none for a plain kill); the text is the "KillTip"
    /// label with %Killer and %Name replaced by the two names.
    /// </summary>
    public class BattleTipInfoManager : Singleton<BattleTipInfoManager>
    {
        private static readonly Dictionary<EnumKillShowType, string> s_dicKillTitleDesc = new Dictionary<EnumKillShowType, string>
        {
            { EnumKillShowType.EKST_FirstBlood, "FirstBlood" },
            { EnumKillShowType.EKST_DoubleKill, "DoubleKill" },
            { EnumKillShowType.EKST_TripleKill, "TripleKill" },
            { EnumKillShowType.EKST_QuadraKill, "QuadraKill" },
            { EnumKillShowType.EKST_PentaKill, "PentaKill" },
            { EnumKillShowType.EKST_GaintKill, "GaintKill" },
            { EnumKillShowType.EKST_BrutalSlaughter, "BrutalSlaughter" },
            { EnumKillShowType.EKST_AmazingKill, "AmazingKill" },
            { EnumKillShowType.EKST_WowKill, "WowKill" },
            { EnumKillShowType.EKST_Zelinan, "Zelinan" },
        };

        public int SendMessageCount { get; set; }

        public void TriggerKillHitInfo(PlayerBase killer, PlayerBase victim)
        {
            KillTipInfo info = new KillTipInfo();
            string strDesc;
            if (s_dicKillTitleDesc.TryGetValue(killer.KillShowType, out strDesc))
            {
                info.titleContent = LanguageManager.singleton.GetLabelByDesc(strDesc);
            }
            info.tipContent = LanguageManager.singleton.GetLabelByDesc("KillTip").Replace("%Killer", killer.Name).Replace("%Name", victim.Name);
            // The head of the queue counts its 2 s from here; later ones restart it when shown.
            info.StartTime = Time.time;

            DlgKillShow.singleton.EnqueueShowInfo(info);
            SendMessageCount++;
        }
    }
}
