namespace Client.Data
{
    /// <summary>
    /// Local save files; FileManager.GetFileTypeName gives each its file name.
    /// </summary>
    public enum EnumLocalSaveType
    {
        Pack,
        Task,
        Store,
    }
}
