/*
 * Holds the player's owned store items in memory and persists them through LocalSaveDataTool under
 * the Store slot. Init loads the saved list and, when nothing was saved, grants and equips the
 * first three shown store entries, then saves. Each item's btnstate marks it as owned or in use.
 * EquipItem marks one item Used and turns the others of its type back to Purchased, and
 * GetEquipedSkinId reads that back. Changes made in memory persist only after SaveStoreData.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Common;
using UnityEngine;

using Game;
using Utility.Export;
using Client.UI;



namespace Client.Data.User
{
    public class UserStoreData : Singleton<UserStoreData>
    {
        private List<DlgStoreItem> m_purchasedList = new List<DlgStoreItem>();
        private IXLog m_log = XLog.GetLog<UserStoreData>();


        public void Init()
        {
            LoadStoreData();
            if (IsEmptyList())
                SetDefaultSkin();
        }
        private void SetDefaultSkin()
        {
            // Needs at least three shown entries, since the loop indexes 0 to 2 directly; the
            // order of this list decides which items become defaults.
            List<DataStore> dataStore= DataStoreManager.Instance.GetDataListByIsshow(true);
            Debug.Log("=========dataStore============"+ dataStore.Count);
            for (int i = 0; i<3 ; i++)
            {
                DataStore dataStoretemp = dataStore[i];
                DlgStoreItem dlgStoreItem= new DlgStoreItem();
                dlgStoreItem.icon = dataStoretemp.Commodityicon;
                dlgStoreItem.usetype = dataStoretemp.Usetype;
                dlgStoreItem.useamount = dataStoretemp.Useamount;
                // AddItem replaces this state; EquipItem then marks this item Used and turns
                // earlier defaults of the same type back to Purchased, so after the loop the last
                // default of each type is equipped.
                dlgStoreItem.btnstate = (int)StoreBtnState.Purchase;
                dlgStoreItem.sort = dataStoretemp.Commoditysort;
                dlgStoreItem.model = dataStoretemp.Commoditymodel;
                dlgStoreItem.Commoditycounter = dataStoretemp.Commoditycounter;
                dlgStoreItem.id = dataStoretemp.Id;
                // The item type is looked up in the goods table, using the store id as the goods
                // id.
                dlgStoreItem.type = DataGoodsManager.Instance.GetDataByGoodsId(System.Convert.ToInt32(dataStoretemp.Id)).GoodsType;
                AddItem(dlgStoreItem);
                EquipItem(dlgStoreItem);
            }
            SaveStoreData();
        }
        public void SaveStoreData()
        {
            Singleton<LocalSaveDataTool<DlgStoreItem>>.singleton.OperationLocalData(EnumLocalSaveType.Store,
                    delegate(List<DlgStoreItem> dataList)
                    {
                        // The save tool's list is cleared and refilled so it mirrors the in-memory
                        // list, holding the same item objects.
                        dataList.Clear();
                        for (int i = 0; i < m_purchasedList.Count; i++)
                        {
                            dataList.Add(m_purchasedList[i]);
                        }
                    });
           Singleton<LocalSaveDataTool<DlgStoreItem>>.singleton.SaveLocalData(EnumLocalSaveType.Store, null);
        }
        private void LoadStoreData()
        {
           Singleton<LocalSaveDataTool<DlgStoreItem>>.singleton.LoadLocalData(EnumLocalSaveType.Store,
                delegate(List<DlgStoreItem> dataList)
                {
                    // A null list only logs and leaves the current items in place; on Init this
                    // leaves the list empty, so defaults are granted.
                    if (dataList != null)
                    {
                        m_purchasedList.Clear();
                        for (int i = 0; i < dataList.Count; i++)
                        {
                            m_purchasedList.Add(dataList[i]);
                        }
                    }
                    else
                    {
                        m_log.Error("PlayerStoreData LoadStoreData m_DataList==null");
                    }
                });
        }
        public List<DlgStoreItem> GetPurchasedList()
        { 
            // Returns the live list, not a copy, so edits by the caller change store state
            // directly.
            return m_purchasedList;
        }
        public DlgStoreItem GetItemById(string id)
        {
            for (int i = 0; i < m_purchasedList.Count; i++)
            {
                DlgStoreItem store = m_purchasedList[i];
                if (store.id == id)
                    return store;
            }
            return null;
        }
        public void AddItem(DlgStoreItem item)
        {
            // No check for an existing id is made, so adding the same item twice keeps two
            // entries.
            item.btnstate = (int)ItemState.Purchased;
            m_purchasedList.Add(item);
        }

        public void EquipItem(DlgStoreItem item)
        {
            for (int i = 0; i < m_purchasedList.Count; i++)
            {
                DlgStoreItem store = m_purchasedList[i];
                if (store.type == item.type)
                    store.btnstate = (int)ItemState.Purchased;

                // Checked after the type reset so the chosen item ends as Used even though it
                // shares that type.
                if (store.id == item.id)
                    store.btnstate = (int)ItemState.Used;
            }
        }
        public int GetEquipedSkinId(int mType)
        {
            for (int i = 0; i < m_purchasedList.Count; i++)
            {
                DlgStoreItem store = m_purchasedList[i];
                if (store.type == mType && store.btnstate == (int)ItemState.Used)
                    return Convert.ToInt32(store.id);
            }
            return 0;
        }
        public bool IsEmptyList()
        {
            if (m_purchasedList.Count== 0)
                return true;
            else
                return false;
        }
    }
    
}
