namespace Client.UI
{
    /// <summary>
    /// Store button state, as DlgStoreItem.btnstate: 1 buy, 2 wear (owned), 3 worn (equipped).
    /// </summary>
    public enum StoreBtnState
    {
        Purchase = 1,
        Wear = 2,
        UnWear = 3,
    }
}
