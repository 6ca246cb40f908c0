using UnityEngine;
using Common;
using Utility.Export;
using Game;
using Client.Pack;
using Client.Data;
using Client.GameMain;

namespace Client.Task
{
    /// <summary>
    /// One locally saved progress record per task id.
    /// </summary>
    public class TaskInfo
    {
        public int taskId;   // 任务ID
        public int Number;  // 任务完成次数
        public int ConditionNumber; // 达到条件的次数保存
    }

    /// <summary>
    /// Reads and updates task records through LocalSaveDataTool under EnumLocalSaveType.Task.
    /// Changes stay in memory until SaveFinishTaskData.
    /// </summary>
    class TaskInfoManager : Common.Singleton<TaskInfoManager>
    {
        IXLog m_log = XLog.GetLog<TaskInfoManager>();

        // 加载完成已完成的任务
        public void LoadFinishedTask()
        {
            LocalSaveDataTool<TaskInfo>.singleton.LoadLocalData(EnumLocalSaveType.Task);
        }

        // 判断相对应的Dataid的task是否完成
        public bool IsFinishTask(DataTask dataTask)
        {
            // Stays false when no record matches the task id. A matching record whose Number has
            // reached TaskNumber gives true. A smaller Number is instead incremented along with
            // ConditionNumber.
            bool isFinish = false;

            LocalSaveDataTool<TaskInfo>.singleton.OperationLocalData(EnumLocalSaveType.Task, (taskDataList) => 
            {
                taskDataList.ForEach(x =>
                {
                    if (x.taskId == dataTask.TaskId)
                    {
                        if (x.Number >= dataTask.TaskNumber)
                        {
                            isFinish = true;
                        }
                        else
                        {
                            x.ConditionNumber++;
                            x.Number++;
                        }
                    }  
                });
            });

            return isFinish;
        }

        public bool SaveFinishTaskData()
        {
            // Returns whatever the save tool reports.
            return LocalSaveDataTool<TaskInfo>.singleton.SaveLocalData(EnumLocalSaveType.Task);
        }
    }
}
