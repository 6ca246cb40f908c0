namespace UnityAssetEx.Export
{
    /// <summary>
    /// 资源完成的回调
    /// </summary>
    public delegate void AssetLoadFinishedEventHandler(IAssetResource assetResource);
}
