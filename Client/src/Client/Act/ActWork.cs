namespace Client.Act
{
    /// <summary>
    /// 演出任务: ActWorkManager starts it when added, updates it every frame, and ends and drops
    /// it once it is finished.
    /// </summary>
    public abstract class ActWork
    {
        public abstract bool IsFinished { get; }

        public abstract void Start();
        public abstract void Update();
        public abstract void End();
    }
}
