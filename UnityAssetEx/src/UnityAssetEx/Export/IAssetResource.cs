namespace UnityAssetEx.Export
{
    /// <summary>
    /// 资源完成的回调
    /// </summary>
    public delegate void AssetLoadFinishedEventHandler(IAssetResource assetResource);

    /// <summary>
    /// 加载完成的资源
    /// </summary>
    public interface IAssetResource
    {
    }
}
