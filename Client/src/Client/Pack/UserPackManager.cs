/*
 * Front end for the player's bag. It checks counts, forwards adds, removals, merges and saving to
 * UserGoodsInfoData, and exposes gold and tickets as pass-through properties. ProcessGoods applies
 * an item's effect by goods type and then consumes one unit. AddGoods can run it right after
 * adding, so an item is used on receipt. Init has to run before the gold and ticket values reflect
 * what PlayerPrefs holds.
 */
using Common;
using Game;
using UnityEngine;
using Utility.Export;

namespace Client.Pack
{
    class UserPackManager : Singleton<UserPackManager>
    {
        IXLog m_log = XLog.GetLog<UserPackManager>();


        public void Init()
        {
            //加载与玩家背包相关的数据
            Load();
        }

        //加载背包数据
        public void Load()
        {
            Singleton<UserGoodsInfoData>.singleton.LoadPackData();
        }

        #region 本地修改玩家背包数量

        /// <summary>
        /// 添加道具
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="goodsNumber"></param>
        /// <returns></returns>
        public bool AddGoods(int goodsId, int goodsNumber = 1, bool isProcess = false)
        {
            // Zero is allowed and adds an entry with count 0; only negative counts are refused.
            if (goodsNumber < 0)
            {
                m_log.Error("the AddGoodNumber is negative");
                return false;
            }

            // With isProcess set, the added units are used one by one. Adding 3 gold items of
            // value 100 and processing them raises gold by 300 and consumes 3 units of that id.
            if (Singleton<UserGoodsInfoData>.singleton.AddGoodsInfo(goodsId, goodsNumber) == true)
            {
                //是否使用物品

                if (isProcess == true)
                    return ProcessGoods(goodsId, goodsNumber);
                else return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 移除道具
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="goodsNumber"></param>
        public void RemoveGoods(int goodsId, int goodsNumber = 1)
        {
            // Negative counts are refused. A request larger than the held total leaves the bag
            // unchanged, and its false result is discarded here.
            if (goodsNumber < 0)
            {
                m_log.Error("the removeGoodNumber is negative");
                return;
            }


            Singleton<UserGoodsInfoData>.singleton.RemoveGoodsInfo(goodsId, goodsNumber);
        }


        /// <summary>
        /// 重新排序所有的物品
        /// </summary>
        public void ReorganizeGoods()
        {
            Singleton<UserGoodsInfoData>.singleton.ReorganizeGoodsInfo();
        }

        #endregion


        #region 网络数据控制玩家背包

        /// <summary>
        /// 将文件存储在本地
        /// </summary>

        public void Save()
        {
            Singleton<UserGoodsInfoData>.singleton.SavePackData();
        }

        /// <summary>
        /// 使用物
        /// </summary>
        /// <param name="goodsId"></param>
        public bool ProcessGoods(int goodsId, int goodsNumber)
        {
            // Stops at the first unit that fails; units processed before it stay applied.
            for (int i = 0; i < goodsNumber; ++i)
            {
                if (!ProcessGoods(goodsId))
                {
                    return false;
                }
            }
            return true;
        }

        public bool ProcessGoods(int goodsId)
        {
            //先查询是否有该物品
            if (!Singleton<UserGoodsInfoData>.singleton.IsGoodsInfoExist(goodsId))
            {
                return false;
            }
            else
            {
                //获取该物品的详细信息
                DataGoods goodsData = DataGoodsManager.Instance.GetDataByGoodsId(goodsId);
                //根据物品种类进行不同的操作

                EnumGoodsTypes enumGoodType = (EnumGoodsTypes)goodsData.GoodsType;



                // Skins only log. Gold items add GoodsValue to the gold total through the clamping
                // setter.
                switch (enumGoodType)
                {

                    case EnumGoodsTypes.eGoodsType_Skin:
                        //比如说安装皮肤（进行参数传值）
                        {
                            m_log.Debug("添加新的皮肤");
                        }
                        break;
                    case EnumGoodsTypes.eGoodsType_Golds:
                        {
                            m_log.Debug("添加金币");
                            PlayerGlod += goodsData.GoodsValue;

                            m_log.Debug("当前金币为：" + PlayerGlod);

                        }
                        break;
                    default:
                        // Unhandled types return false and the item stays in the bag.
                        return false;
                }
                //生效后，则进行删除
                RemoveGoods(goodsId, 1);
                return true;
            }
        }

        #endregion


        #region 背包数据管理
        /// <summary>
        /// Clears the list, deletes the stored Pack data and resets gold to 0; tickets are not
        /// changed here.
        /// </summary>
        public void DeleteAllGoodsInfo()
        {
            //清空缓存器中的数据
            Singleton<UserGoodsInfoData>.singleton.ClearDataList();

            //清空本地存储器中数据
            Singleton<UserGoodsInfoData>.singleton.ClearLocalPackData();

            PlayerGlod = 0;
        }
        #endregion


        #region 属性接口

        /// <summary>
        /// Reads and writes UserGoodsInfoData directly, so its clamp at zero applies.
        /// </summary>
        public int PlayerGlod
        {
            get
            {
                return Singleton<UserGoodsInfoData>.singleton.PlayerGlod;
            }
            set
            {
                Singleton<UserGoodsInfoData>.singleton.PlayerGlod = value;
            }
        }

        public int Ticket
        {
            get
            {
                return Singleton<UserGoodsInfoData>.singleton.Ticket;
            }
            set
            {
                Singleton<UserGoodsInfoData>.singleton.Ticket = value;
            }
        }


        #endregion
    }
}
