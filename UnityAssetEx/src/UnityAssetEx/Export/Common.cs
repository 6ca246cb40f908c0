namespace UnityAssetEx.Export
{
    /// <summary>
    /// 下载器优先级
    /// </summary>
    public enum AssetPRI
    {
        /// <summary>
        /// 低级
        /// </summary>
        DownloadPRI_Low				= 1,

        /// <summary>
        /// 平常级
        /// </summary>
        DownloadPRI_Plain			= 2,

        /// <summary>
        /// 高级
        /// </summary>
        DownloadPRI_High			= 3,

        /// <summary>
        /// 最高级
        /// </summary>
        DownloadPRI_Superlative		= 4,
    }

    /// <summary>
    /// 资源枚举类型
    /// </summary>
    public enum EnumAssetType
    {
        /// <summary>
        /// 没有类型的
        /// </summary>
        eAssetType_Undefined            = 0x00,

        /// <summary>
        /// 预制对象
        /// </summary>
        eAssetType_AssetBundlePrefab    = 0x01,

        /// <summary>
        /// 贴图
        /// </summary>
        eAssetType_AssetBundleTexture    = 0x02,

        /// <summary>
        /// 语音
        /// </summary>
        eAssetType_AssetBundleAudio = 0x03,

        /// <summary>
        /// shader
        /// </summary>
        eAssetType_AssetBundleShader = 0x04,

        /// <summary>
        /// 字体
        /// </summary>
        eAssetType_AssetBundleFont = 0x05,
        
        /// <summary>
        /// 文本
        /// </summary>
        eAssetType_Text                 = 0x06,

        /// <summary>
        /// 纹理
        /// </summary>
        eAssetType_Texture              = 0x07,

        /// <summary>
        /// 流文件
        /// </summary>
        eAssetType_StreamAudio          = 0x08,

        /// <summary>
        /// 电影
        /// </summary>
        eAssetType_Movie                = 0x09,
    }
}
