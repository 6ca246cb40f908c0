namespace UnityAssetEx.Export
{
    /// <summary>
    /// 请求完成的回调
    /// </summary>
    public delegate void AssetRequestFinishedEventHandler(IAssetRequest assetRequest);
}
