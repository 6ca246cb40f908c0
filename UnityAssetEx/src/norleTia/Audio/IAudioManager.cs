namespace norleTia.Audio
{
    /// <summary>
    /// 声音管理
    /// </summary>
    public interface IAudioManager
    {
        /// <summary>
        /// 音乐的声音
        /// </summary>
        float VolumeMain { get; }

        /// <summary>
        /// 音效的声音
        /// </summary>
        float VolumeEffect { get; }

        /// <summary>
        /// 背景音乐是否打开
        /// </summary>
        bool Enable { get; }

        /// <summary>
        /// 游戏音效是否打开
        /// </summary>
        bool EnableEffect { get; }
    }
}
