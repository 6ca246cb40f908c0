using System.IO;
using UnityEngine;

namespace UnityAssetEx.Export
{
    /// <summary>
    /// Maps resource paths to the files shipped under StreamingAssets.
    /// </summary>
    public static class ResourceManager
    {
        /// <summary>
        /// "config/config.xml" gives streamingAssetsPath/config/config.xml. Every caller asks for
        /// the packaged file (false); there is no download folder.
        /// </summary>
        public static string GetFullPath(string strRelativePath, bool bDownload)
        {
            return Path.Combine(Application.streamingAssetsPath, strRelativePath);
        }
    }
}
