namespace Client.BattleTip
{
    /// <summary>
    /// 击杀提示: one notice in DlgKillShow's queue, shown for 2 s from StartTime.
    /// </summary>
    public class KillTipInfo
    {
        public string titleContent = string.Empty;
        public string tipContent = string.Empty;

        public float StartTime { get; set; }
    }
}
