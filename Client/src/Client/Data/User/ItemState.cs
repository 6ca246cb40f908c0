namespace Client.Data.User
{
    /// <summary>
    /// State of a bought store item, saved as DlgStoreItem.btnstate: 2 owned, 3 equipped.
    /// </summary>
    public enum ItemState
    {
        Purchased = 2,
        Used = 3,
    }
}
