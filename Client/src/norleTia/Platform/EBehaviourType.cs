namespace norleTia.Platform
{
    /// <summary>
    /// 行为统计的步骤号，经 PluginToolWrapper.LogBehaviour 以 int 上报（登录界面直接用 2、3、4）
    /// </summary>
    public enum EBehaviourType
    {
        Changjingcaozuo5 = 5,   // 场景操作 5
    }
}
