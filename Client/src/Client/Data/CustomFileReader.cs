using System.IO;

namespace Client.Data
{
    /// <summary>
    /// Opens a file named by ResourceManager.GetFullPath. The file is read whole, so the caller
    /// holds no file handle; a missing file throws.
    /// </summary>
    public static class CustomFileReader
    {
        public static Stream OpenFile(string strFullPath)
        {
            return new MemoryStream(File.ReadAllBytes(strFullPath));
        }
    }
}
