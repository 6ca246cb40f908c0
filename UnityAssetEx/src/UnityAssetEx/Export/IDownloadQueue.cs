namespace UnityAssetEx.Export
{
    /// <summary>
    /// 请求完成的回调
    /// </summary>
    public delegate void AssetRequestFinishedEventHandler(IAssetRequest assetRequest);

    /// <summary>
    /// 资源请求
    /// </summary>
    public interface IAssetRequest
    {
    }
}
