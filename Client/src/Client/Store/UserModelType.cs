namespace Client.Store
{
    /// <summary>
    /// Hand the player picks in the prize draw (model jiandao, bu, shitou).
    /// </summary>
    public enum UserModelType
    {
        Clipper,
        Cloth,
        Stone,
    }
}
