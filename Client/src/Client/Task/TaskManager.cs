/*
 * Hands out task rewards through UserPackManager, gating them on the stored task records that
 * TaskInfoManager keeps, and asks TaskInfoManager to save those records.
 */
using UnityEngine;
using Common;
using Utility.Export;
using Game;
using Client.Pack;
using Client.Data;
using Client.GameMain;

namespace Client.Task
{
    class TaskManager : Common.Singleton<TaskManager>
    {
        IXLog m_log = XLog.GetLog<TaskManager>();

        public void Init()
        {
        }

        public bool FinishTask(int taskId , bool isProcess = false)
        {
            DataTask dataTask = DataTaskManager.Instance.GetDataByTaskId(taskId);
            // A TaskNumber of 0 rewards every call without reading or changing any record.
            if(dataTask.TaskNumber == 0)
            {
                UserPackManager.singleton.AddGoods(dataTask.TaskRewardGoodsId, dataTask.RewardNumber , isProcess);
                return true;
            }

            // IsFinishTask also increments the matching record. With TaskNumber 3 and Number 2,
            // Number goes to 3 and this call rewards; the next call returns false. A task with no
            // record rewards every time.
            if (!TaskInfoManager.singleton.IsFinishTask(dataTask))
            {
                UserPackManager.singleton.AddGoods(dataTask.TaskRewardGoodsId, dataTask.RewardNumber, isProcess);
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Save()
        {
            TaskInfoManager.singleton.SaveFinishTaskData();
        }
    }
}
