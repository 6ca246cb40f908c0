/*
 * Builds the store's item list. The first call that finds shown commodities fills a static cache.
 * It reuses the player's saved DlgStoreItem for each id, or creates one in the Purchase state,
 * then overwrites its catalogue fields and goods type. Every call then refills a shared list with
 * items whose Commoditycounter matches the requested category, sorts it with DlgStoreItem's
 * default comparison and returns it. Callers share the returned list, and the next call overwrites
 * its contents.
 */
using System.Collections.Generic;
using Client.Data.User;
using Client.GameMain;
using Game;
using UnityEngine;

namespace Client.UI
{
    class DlgStoreData
    {
        /// <summary>
        /// Cache of all shown items. While it holds any item it is not rebuilt, so later catalogue
        /// data is not picked up.
        /// </summary>
        static List<DlgStoreItem> totalItemList = new List<DlgStoreItem>();
        /// <summary>
        /// Reused on every call, so callers always receive this same list instance.
        /// </summary>
        static List<DlgStoreItem> tempItemList = new List<DlgStoreItem>();
        public static List<DlgStoreItem> GetStoreUIItemList(commoditycounter counter)
        {
            List<DataStore> commodityList = DataStoreManager.Instance.GetDataListByIsshow(true);
            // With no shown commodities, the call returns the cache itself, possibly empty,
            // without filtering or sorting.
            if (commodityList == null || commodityList.Count < 1)
                return totalItemList;

            if (totalItemList.Count == 0)
            {
                foreach (var item in commodityList)
                {
                    DlgStoreItem storeItem = null;
                    // A saved item is updated in place, so fields written only by saved data, such
                    // as btnstate, are kept. New items start in the Purchase state.
                    storeItem = UserDataCenter.singleton.StoreData.GetItemById(item.Id);
                    if (storeItem == null)
                    {
                        storeItem = new DlgStoreItem();
                        storeItem.btnstate = (int)StoreBtnState.Purchase;
                    }

                    storeItem.icon = item.Commodityicon;
                    storeItem.usetype = item.Usetype;
                    storeItem.useamount = item.Useamount;
                    storeItem.sort = item.Commoditysort;
                    storeItem.model = item.Commoditymodel;
                    storeItem.Commoditycounter = item.Commoditycounter;
                    storeItem.id = item.Id;
                    // The goods lookup needs an int id, so the commodity Id is converted before
                    // lookup. The goods type is copied from the result.
                    var goods = DataGoodsManager.Instance.GetDataByGoodsId(System.Convert.ToInt32(item.Id));
                    storeItem.type = goods.GoodsType;
                    totalItemList.Add(storeItem);
                }
            }

            tempItemList.Clear();
            // A counter value without a case here returns an empty list.
            switch (counter)
            {
                case (commoditycounter.All):
                    {
                        for (int i = 0; i < totalItemList.Count; i++)
                            tempItemList.Add(totalItemList[i]);
                        break;
                    }
                case (commoditycounter.Stone):
                    {
                        foreach (var item in totalItemList)
                        {
                            if (item.Commoditycounter == (int)commoditycounter.Stone)
                            {
                                tempItemList.Add(item);
                            }
                        }
                        break;
                    }
                case (commoditycounter.Clipper):
                    {
                        foreach (var item in totalItemList)
                        {
                            if (item.Commoditycounter == (int)commoditycounter.Clipper)
                            {
                                tempItemList.Add(item);
                            }
                        }
                        break;
                    }
                case (commoditycounter.Cloth):
                    {
                        foreach (var item in totalItemList)
                        {
                            if (item.Commoditycounter == (int)commoditycounter.Cloth)
                            {
                                tempItemList.Add(item);
                            }
                        }
                        break;
                    }
                case (commoditycounter.FX):
                    {
                        foreach (var item in totalItemList)
                        {
                            if (item.Commoditycounter == (int)commoditycounter.FX)
                            {
                                tempItemList.Add(item);
                            }
                        }
                        break;
                    }
            }
            // Sorting runs on each filtered copy, so the cache keeps its insertion order.
            tempItemList.Sort();
            return tempItemList;
        }


    }
}
