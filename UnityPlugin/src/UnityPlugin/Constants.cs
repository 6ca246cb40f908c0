/*
 * Shared names for the update-info and file-list XML files, plus a limit of three failed HTTP
 * downloads.
 */
namespace UnityPlugin
{
    internal class Constants
    {
        public static string LocalUpdateInfoFileName = "localupdateinfo.xml";
        public static string UpdateInfoFileName = "updateinfo.xml";
        public static string FileListFileName = "filelist.xml";
        public static string ServerFileListFileName = "serverfilelist.xml";
        public static int MaxHttpDownLoadFailCount = 3;
    }
}
