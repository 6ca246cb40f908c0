/*
 * Stores and reads UTF-8 text files under Unity's persistent data path, one fixed file per save
 * type. GetFileTypeName maps each save type to a base name, and GetPath appends the ".txt"
 * extension. Saving by type can refuse to replace an existing file, or can first copy the current
 * content into a timestamped file. Write errors are logged and reported as false. Loading a
 * missing file returns an empty string.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Client.Data
{
    class FileManager
    {
        public static bool SaveString(EnumLocalSaveType saveType, string content, bool overrideOldSave = true, bool createBackup = false)
        {
            // Returns false without writing only when the file already exists and overriding is
            // off. A missing file is always written.
            if (IsTextFileExist(saveType) && !overrideOldSave)
            {
                return false;
            }

            if (overrideOldSave && createBackup)
            {
                // The backup is named from the type's base name plus two-digit year, month and
                // day, the unpadded 24-hour hour, then minutes and seconds. Two backups made in
                // the same second overwrite each other. When no file exists yet, the backup is
                // written with empty content. The backup's result is ignored.
                SaveString(GetFileTypeName(saveType) + DateTime.Now.ToString("_yy_MM_dd_H_mm_ss"), LoadString(saveType));
            }

            try
            {
                File.WriteAllText(GetPath(GetFileTypeName(saveType)), content, Encoding.UTF8);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// The name is passed without an extension, because GetPath adds ".txt". Any existing file
        /// of that name is replaced.
        /// </summary>
        public static bool SaveString(string fileName, string content)
        {
            try
            {
                File.WriteAllText(FileManager.GetPath(fileName), content, Encoding.UTF8);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return false;
            }

            return true;
        }

        public static bool DeleteStringFile(EnumLocalSaveType saveType)
        {
            // Deletes only when the file is present and returns true after deleting. Exceptions
            // from File.Delete are not caught here.
            if (IsTextFileExist(saveType))
            {
                File.Delete(GetPath(GetFileTypeName(saveType)));
                return true;
            }
            return false;
        }

        public static bool IsTextFileExist(EnumLocalSaveType saveType)
        {
            FileInfo info = new FileInfo(GetPath(GetFileTypeName(saveType)));
            if (info.Exists)
            {
                return true;
            }
            return false;
        }

        public static string LoadString(EnumLocalSaveType saveType)
        {
            if (!IsTextFileExist(saveType))
            {
                return string.Empty;
            }
            // Read exceptions are not caught and pass up to the caller.
            return File.ReadAllText(GetPath(GetFileTypeName(saveType)), Encoding.UTF8);
         }

        public static string GetPath(string fileName)
        {
            return Application.persistentDataPath + "//" + fileName + GetExtersion();
        }

        public static string GetExtersion()
        {
            return ".txt";
        }

        public static string GetFileTypeName(EnumLocalSaveType saveType)
        {
            switch (saveType)
            {
                case EnumLocalSaveType.Pack:
                    return "goods";
                case EnumLocalSaveType.Task:
                    return "finishTasks";
                case EnumLocalSaveType.Store:
                    return "store";
                default:
                    // Unlisted save types get an empty base name, so their path ends in just
                    // ".txt".
                    return string.Empty;
            }
        }
    }
}
