namespace Client.Store
{
    /// <summary>
    /// Opponent's hand in the prize draw (model jiandao, bu, shitou).
    /// </summary>
    public enum AIModelType
    {
        Clipper,
        Cloth,
        Stone,
    }
}
