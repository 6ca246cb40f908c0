namespace Client.UI
{
    /// <summary>
    /// Outcome of a store prize draw.
    /// </summary>
    enum PrizeDrawResult
    {
        Success,
    }
}
