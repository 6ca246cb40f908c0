/*
 * Keeps one in-memory list of T per save type and moves it to and from that type's text file as
 * JSON, using LitJson through FileManager. OperationLocalData creates a list on first use and
 * passes it to a callback to change. SaveLocalData serializes the current list, and LoadLocalData
 * replaces the list with the file's contents. DeleteLocalData removes the file but does not clear
 * the list. Every callback receives the live stored list.
 */
using System.Collections.Generic;
using LitJson;
using Utility.Export;
using Common;

namespace Client.Data
{
    /// <summary>
    /// 本地存储数据管理器
    /// </summary>
    public class LocalSaveDataTool<T> : Singleton<LocalSaveDataTool<T>>
    {
        /// <summary>
        /// 本地数据 List
        /// </summary>
        private Dictionary<EnumLocalSaveType, List<T>> m_dicSaveDataList = new Dictionary<EnumLocalSaveType, List<T>>();

        private IXLog m_log = XLog.GetLog<LocalSaveDataTool<T>>();

        private void InitDataList(EnumLocalSaveType saveType)
        {
            // Dictionary.Add throws if the key is already present, so this is called only after a
            // ContainsKey check.
            m_dicSaveDataList.Add(saveType, new List<T>());
        }

        /// <summary>
        /// 加载本地数据
        /// </summary>
        public bool LoadLocalData(EnumLocalSaveType saveType, System.Action<List<T>> loadEvent = null)
        {
            if (!FileManager.IsTextFileExist(saveType))
            {
                m_log.Debug(saveType.ToString() + "不存在");
                return false;
            }
            // The file is read twice, once for this log line and once for parsing below.
            m_log.Debug("加载缓存文件：" + FileManager.LoadString(saveType));
            // Indexer assignment creates the entry or replaces an existing list, so unsaved
            // in-memory changes for this type are discarded.
            m_dicSaveDataList[saveType] = JsonMapper.ToObject<List<T>>(FileManager.LoadString(saveType));
            if (loadEvent != null) loadEvent(m_dicSaveDataList[saveType]);
            return true;
        }

        /// <summary>
        /// 保存本地数据
        /// </summary>
        public bool SaveLocalData(EnumLocalSaveType saveType, System.Action<List<T>> saveEvent = null)
        {
            // The indexer throws KeyNotFoundException when no list exists for this type, so
            // OperationLocalData or LoadLocalData must run first. The write overwrites the file
            // without a backup. This method returns true whatever the write's outcome.
            string s = JsonMapper.ToJson(m_dicSaveDataList[saveType]);
            FileManager.SaveString(saveType, s);
            if (saveEvent != null) saveEvent(m_dicSaveDataList[saveType]);
            return true;
        }

        /// <summary>
        /// 添加本数据
        /// </summary>
        public void OperationLocalData(EnumLocalSaveType saveType, System.Action<List<T>> operationEvent = null)
        {
            if (!m_dicSaveDataList.ContainsKey(saveType))
            {
                InitDataList(saveType);
            }
            if (operationEvent != null)
            {
                operationEvent(m_dicSaveDataList[saveType]);
            }
        }

        /// <summary>
        /// 删除本地数据
        /// </summary>
        public void DeleteLocalData(EnumLocalSaveType saveType, System.Action<List<T>> deleteEvent = null)
        {
            if (FileManager.DeleteStringFile(saveType))
            {
                if (m_dicSaveDataList.ContainsKey(saveType))
                {
                    // The callback runs only when a file was actually deleted and a list exists
                    // for the type. The list itself stays in memory.
                    if (deleteEvent != null) deleteEvent(m_dicSaveDataList[saveType]);
                }
            }
        }
    }
}
