/*
 * Holds the player's bag: a list of goods entries kept by the local-save tool under the Pack key,
 * plus gold and ticket counts stored in PlayerPrefs. Every list operation goes through a callback
 * that receives the stored list and edits it in place; no copy of the list is kept here.
 * LoadPackData and SavePackData move gold and tickets between the fields and PlayerPrefs. The add,
 * remove, merge, check and clear methods work on the list itself. UserPackManager is the caller
 * shown for these methods.
 */
using Common;
using Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utility.Export;
using Client.Data;

namespace Client.Pack
{
    class UserGoodsInfoData : Singleton<UserGoodsInfoData>
    {
        /// <summary>
        /// Public as well as wrapped by the Ticket property. Writing the field directly skips the
        /// property's clamp at zero.
        /// </summary>
        public int m_nTicket = 0;

        private int m_nPlayerGlod = 0;

        private IXLog m_log = XLog.GetLog<UserGoodsInfoData>();

        //初始化玩家背包的数据
        
        public bool LoadPackData()
        {
            // The callback ignores the list it receives and only restores gold and tickets,
            // setting each to 0 when its PlayerPrefs key is absent.
            Singleton<LocalSaveDataTool<GoodsInfo>>.singleton.LoadLocalData(EnumLocalSaveType.Pack,
                (List<GoodsInfo> dataList) => 
            {
                if (PlayerPrefs.HasKey("playerGlod"))
                {
                    m_nPlayerGlod = PlayerPrefs.GetInt("playerGlod");
                }
                else
                {
                    m_nPlayerGlod = 0;
                }
                if (PlayerPrefs.HasKey("Ticket"))
                {
                    m_nTicket = PlayerPrefs.GetInt("Ticket");
                }
                else
                {
                    m_nTicket = 0;
                }

            });
            return true;
        }


        //保存本地数据

        public bool SavePackData()
        {
            //保存玩家所有的数据（包括背包物品数据）

            Singleton<LocalSaveDataTool<GoodsInfo>>.singleton.SaveLocalData(EnumLocalSaveType.Pack,
                (List<GoodsInfo> dataList) => 
            {
                // Gold and tickets are written to PlayerPrefs, not into the saved list.
                PlayerPrefs.SetInt("playerGlod", m_nPlayerGlod);

                PlayerPrefs.SetInt("Ticket", m_nTicket);

                //保存结束情空LocalData里面的数组的数据
                if (dataList.Count > 0)
                    dataList.Clear();
            });
            return true;
        }


        //增加玩家背包物品的数据
        public bool AddGoodsInfo(int goodsId, int goodsNumber)
        {    
            //获取物品的数据信息
            DataGoods goodsData = DataGoodsManager.Instance.GetDataByGoodsId(goodsId);

            // Unknown ids are rejected before the list is touched, and the new entry copies its
            // goods type from the goods table.
            if(goodsData == null)
            {
                m_log.Error("物品ID:" + goodsId + "不存在");
                return false;
            }

            Singleton<LocalSaveDataTool<GoodsInfo>>.singleton.OperationLocalData(EnumLocalSaveType.Pack, (List<GoodsInfo> dataList) => 
            {
                if (null == dataList)
                {
                    m_log.Debug("数据容器为空");

                    return;
                }

                //Add new Goods
                GoodsInfo info = new GoodsInfo {GoodsId = goodsId, GoodsNumber = goodsNumber,
                    GoodsType = goodsData.GoodsType, GoodsGuID = System.Guid.NewGuid().ToString() };

                // Each call adds a separate entry with its own new GUID, even when an entry with
                // the same id exists. ReorganizeGoodsInfo later merges such entries.
                dataList.Add(info);

            });

            return true;
        }


        //移除玩家背包物品信息
        //参数说明 ： goodsId为物品的ID  goodsNumber为物品的消耗数量

        public bool RemoveGoodsInfo(int goodsId, int goodsNumber = 1)
        {
            // Used-up entries are collected here and removed after the walk, because removing
            // items inside List.ForEach throws.
            List<GoodsInfo> RemoveGoodsInfoList = new List<GoodsInfo>();
            bool isConsumed = false;

            Singleton<LocalSaveDataTool<GoodsInfo>>.singleton.OperationLocalData(EnumLocalSaveType.Pack, (List<GoodsInfo> dataList) => 
            {
                if (null == dataList)
                {
                    m_log.Debug("数据容器为空");

                    return;
                }

                //数量不足时不消耗
                int stockNumber = 0;
                // Positive counts across all entries with this id are totalled first, so nothing
                // is consumed unless the whole amount is available. For example, holding 3 and 5
                // with a request of 9 returns false and leaves both entries untouched.
                dataList.ForEach(goods => { if (goodsId == goods.GoodsId && goods.GoodsNumber > 0) stockNumber += goods.GoodsNumber; });
                if (stockNumber < goodsNumber)
                {
                    return;
                }
                isConsumed = true;

                //消耗物品逻辑判断

                dataList.ForEach(goods =>
                {
                    //找到  ID相同的物品
                    if (goodsId == goods.GoodsId)
                    {
                        //表示物品数量大于0
                        if (goods.GoodsNumber > 0)
                        {
                            //减去消耗物品的数量

                            goods.GoodsNumber -= goodsNumber;

                            // goodsNumber carries the remainder from entry to entry. With entries
                            // of 3 and 5 and a request of 4, the first becomes -1 and is queued
                            // for removal with 1 still owed. The second becomes 4 and the
                            // remainder drops to 0, so any later entries are reduced by 0.
                            if (goods.GoodsNumber == 0)
                            {
                                RemoveGoodsInfoList.Add(goods);
                                goodsNumber = 0;
                            }
                            else if (goods.GoodsNumber < 0)
                            {
                                //在消耗完该物品后，还需要继续消耗下一个物品，这个物品需要先加入RemoveGoodsInfoList队列，再删除
                                RemoveGoodsInfoList.Add(goods);
                                //得出原物品与消耗值差
                                goodsNumber = -goods.GoodsNumber;

                            }
                            else if (goods.GoodsNumber > 0)
                            {
                                goodsNumber = 0;
                            }

                        }
                    }

                });

                //删除LocalData数据结构里的数据

                RemoveGoodsInfoList.ForEach(x =>
                {
                    dataList.Remove(x);
                });

            });

            // True when the items were consumed, whether entries were used up or only reduced;
            // false when the player holds fewer than requested.
            if (isConsumed)
            {
                //清除缓存器中的数据
                RemoveGoodsInfoList.Clear();
                return true;
            }
            else
                return false;
        }


        //重组玩家所有的物品信息

        public void ReorganizeGoodsInfo()
        {
            // Keyed by goods id. The first entry seen for an id is kept as the merged entry, and
            // later ones add their counts to it. For example, id-7 entries of 2 and 3 become one
            // id-7 entry of 5 that keeps the first entry's GUID and type.
            Dictionary<int, GoodsInfo> tempPackCotainer = new Dictionary<int, GoodsInfo>();

            Singleton<LocalSaveDataTool<GoodsInfo>>.singleton.OperationLocalData(EnumLocalSaveType.Pack, (List<GoodsInfo> dataList) => 
            {
                if (null == dataList)
                {
                    m_log.Debug("数据容器为空");

                    return;
                }

                dataList.ForEach(goods =>
                {
                    //将物品ID不同的结构体添加到tempPackCotainer中，相同ID的结构体的物品数量相加
                    if (!tempPackCotainer.ContainsKey(goods.GoodsId))
                    {
                        //将相求的物品进行整合
                        tempPackCotainer.Add(goods.GoodsId, goods);
                    }
                    else
                    {
                        // GoodsInfo is a reference type, so this adds to the kept entry object
                        // itself.
                        tempPackCotainer[goods.GoodsId] .GoodsNumber += goods.GoodsNumber;
                    }
                });

                //清空Local队列里的所有物品数据
                dataList.Clear();

                //将整合后的物品数据保存到Local队列里
                tempPackCotainer.Values.ToList().ForEach(x =>
                {
                    // The list comes back with one entry per id, in the dictionary's enumeration
                    // order.
                    dataList.Add(x);
                });
            
            });

            //清空tempPackCotainer
            tempPackCotainer.Clear();
        }


        //检查玩家背包中是否存在物品 

        public bool IsGoodsInfoExist(int goodsId)
        {
            bool isExist = false;

            Singleton<LocalSaveDataTool<GoodsInfo>>.singleton.OperationLocalData(EnumLocalSaveType.Pack, (List<GoodsInfo> dataList) => 
            {
                if (null == dataList)
                {
                    m_log.Debug("数据容器为空");

                    return;
                }

                dataList.ForEach(goods =>
                {
                    if (goods.GoodsId == goodsId)
                    {
                        // Entries with a zero or negative count do not count as held.
                        if (goods.GoodsNumber > 0)
                        {
                            isExist = true;
                        }
                    }
                });
            
            });

            return isExist;

        }

        //清空缓存器中的内容
        public void ClearDataList()
        {
            // Clears the list handed to the callback. ClearLocalPackData instead calls
            // DeleteLocalData for the Pack key, and UserPackManager calls both.
            Singleton<LocalSaveDataTool<GoodsInfo>>.singleton.OperationLocalData(EnumLocalSaveType.Pack, (List<GoodsInfo> dataList) => 
            {
                if (null == dataList)
                {
                    return;
                }

                dataList.Clear();
            
            });

        }

        //清空所有玩家背包的数据信息

        public void ClearLocalPackData()
        {
            Singleton<LocalSaveDataTool<GoodsInfo>>.singleton.DeleteLocalData(EnumLocalSaveType.Pack, null);
        }

        #region 其他属性接口

        public int PlayerGlod
        {
            get
            {
                return m_nPlayerGlod;
            }
            set
            {
                m_nPlayerGlod = value;
                // Negative results are clamped to 0, so spending more than is held ends at zero:
                // 10 gold minus 15 stores 0.
                if (m_nPlayerGlod < 0)
                {
                    m_nPlayerGlod = 0;
                }
            }
        }

        public int Ticket
        {
            get
            {
                return m_nTicket;
            }
            set
            {
                m_nTicket = value;
                // Same clamp at zero as gold, applied to tickets.
                if(m_nTicket < 0)
                {
                    m_nTicket = 0;
                }
            }
        }
        #endregion
    }
}
