using System;
using Client.Common;
using UnityEngine;


namespace Client.Common
{
    public class CommonDefine
    {
        private static bool m_bIsMobilePlatform;

        /// <summary>
        /// Evaluated once, before the first use of a static member, so IsMobilePlatform is fixed
        /// for the process. Editor and desktop players count as not mobile.
        /// </summary>
        static CommonDefine()
        {
            // The platform check on the next line always overwrites this assignment.
            m_bIsMobilePlatform = false;
            m_bIsMobilePlatform = Application.platform == RuntimePlatform.Android ||
                                  Application.platform == RuntimePlatform.IPhonePlayer;
        }


        /// <summary>
        /// A null string throws when converted to a char array.
        /// </summary>
        public static bool IsEnglish(string strInfo)
        {
            // Checks UTF-16 code units, so each half of a surrogate pair is above 128 and makes
            // the result false.
            char[] c = strInfo.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                int unicode = Convert.ToInt32(c[i]);
                // A char never converts to a negative int, so the test that matters is above 128.
                // The value 128 itself still counts as English, and so does an empty string.
                if (unicode > 128 || unicode < 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// These fixed ids and limits are returned on every call and cannot be configured. Any
        /// change here applies to every caller at once.
        /// </summary>
        public static int MaxHeroTypeCount
        {
            get { return 30; }
        }

        public static bool IsMobilePlatform
        {
            get { return CommonDefine.m_bIsMobilePlatform; }
        }

        public static int MaxJumpLevel
        {
            get { return 5; }
        }

        /// <summary>
        /// DROP_COIN_ID is 300, COIN_ITEM_ID is 301 and MOVECOIN_ITEM_ID is 302. Keep the three
        /// distinct, because callers can only tell them apart by value.
        /// </summary>
        public static uint COIN_ITEM_ID
        {
            get { return 301; }
        }

        public static uint DROP_COIN_ID
        {
            get { return 300; }
        }

        public static uint MOVECOIN_ITEM_ID
        {
            get { return 302; }
        }
        public static uint STOPMOVE_ITEM_ID
        {
            get { return 111; }
        }
    }
    
    /// <summary>
    /// 环境状态
    /// </summary>
    public enum EnumGameState
    {
        /// <summary>
        /// 登陆状态
        /// </summary>
        eState_Login,

        /// <summary>
        /// 主游戏状态
        /// </summary>
        eState_GameMain,

        /// <summary>
        /// 游戏结束状态
        /// </summary>
        eState_GameOver,

        /// <summary>
        /// A count marker that is not a real state. Add new states above it so it stays equal to
        /// the number of real states.
        /// </summary>
        eState_Max,
    }

    /// <summary>
    /// 网络状态
    /// </summary>
    public enum EnumNetState
    {
        eNetState_NotConnected,

        eNetState_Connected,

        eNetState_Connecting,
    }

    /// <summary>
    /// 游戏运行结果的提示
    /// </summary>
    public enum EnumClientErrorType
    {
        eClientErrorType_Undefine,

        eClientErrorType_OK,
    }

    /// <summary>
    /// 战斗道具类型
    /// </summary>
    public enum EnumFightItemType
    {
        eFightItemType_Invalid,

        /// <summary>
        /// 手势
        /// </summary>
        eFightItemType_Gesture,

        /// <summary>
        /// 改变速度
        /// </summary>
        eFightItemType_ChangeSpeedValue,

        /// <summary>
        /// 停止
        /// </summary>
        eFightItemType_StopMove,

        /// <summary>
        /// 改变运动方向
        /// </summary>
        eFightItemType_ChangePoints,

        /// <summary>
        /// 保护, 不可攻击
        /// </summary>
        eFightItemType_Protect,

        /// <summary>
        /// 反弹
        /// </summary>
        eFightItemType_Bounce,

        /// <summary>
        /// 创建道具
        /// </summary>
        eFightItemType_CreateItem,

        /// <summary>
        /// 诅咒反向移动
        /// </summary>
        eFightItemType_CurseMoveReserve,

        /// <summary>
        /// 随机道具
        /// </summary>
        eFightItemType_RandomItem = 100,
    }
    /// <summary>
    /// 被攻击的类型
    /// </summary>
    public enum EnumBeAttackType
    {
        /// <summary>
        /// 无效的
        /// </summary>
        eBeAttackType_Invalid,

        /// <summary>
        /// 闪躲
        /// </summary>
        eBeAttackType_Dodge,

        /// <summary>
        /// 格挡
        /// </summary>
        eBeAttackType_Parried,
    }
    /// <summary>
    /// 卡牌类型
    /// </summary>
    public enum EnumCardType
    {
        /// <summary>
        /// This enum and several others keep their first member at value 0, so a
        /// default-initialised field reads as invalid or none.
        /// </summary>
        eCardType_Invalid,

        /// <summary>
        /// 普通的
        /// </summary>
        eCardType_Normal,

        /// <summary>
        /// 地形
        /// </summary>
        eCardType_Terrain,

        /// <summary>
        /// 技能
        /// </summary>
        eCardType_Skill,

        /// <summary>
        /// 装备牌
        /// </summary>
        eCardType_Equip,
    }

    /// <summary>
    /// 角色的类型
    /// </summary>
    public enum EnumHeroType
    {
        /// <summary>
        /// 智力型
        /// </summary>
        eHeroType_Intelligence = 1,

        /// <summary>
        /// 速度型
        /// </summary>
        eHeroType_Quick = 2,

        /// <summary>
        /// 力量型
        /// </summary>
        eHeroType_Power = 3,

        /// <summary>
        /// 未知的
        /// </summary>
        eHeroType_Undefined = 4,
    }

    /// <summary>
    /// 队伍
    /// </summary>
    public enum EnumTeam
    {
        /// <summary>
        /// 无效的
        /// </summary>
        EnumTeam_Invalid,

        /// <summary>
        /// 大厅
        /// </summary>
        EnumTeam_Lobby,

        /// <summary>
        /// 自定义的房间
        /// </summary>
        EnumTeam_DiyRoom,
    }


    /// <summary>
    /// 帮助状态
    /// </summary>
    public enum EnumTutorialState
    {
        /// <summary>
        /// 基础
        /// </summary>
        eState_ModeBasis,

        /// <summary>
        /// 移动
        /// </summary>
        eState_Move,

        /// <summary>
        /// 加速技能
        /// </summary>
        eState_AddSpeedSkill,

        /// <summary>
        /// 开火技能
        /// </summary>
        eState_FireSkill,

        /// <summary>
        /// 改变模型类型
        /// </summary>
        eState_ChangeModelType,

        /// <summary>
        /// 显示提示图片
        /// </summary>
        eState_ShowTipImage,

        /// <summary>
        /// 状态完成
        /// </summary>
        eState_Finish,

        /// <summary>
        /// 最大的状态
        /// </summary>
        eState_Max,

        // Steps of the tutorial's callers.
        Idle,
        BATTLE_READY,
        EnumTutoralWithCoins,
        EnumTutoralWithMonster,
    }

    /// <summary>
    /// The implicit values start at 0 with the invalid member, so a default field means no shop
    /// item type.
    /// </summary>
    public enum EnumShopItemType
    {
        /// <summary>
        /// 无效的
        /// </summary>
        eShopItemType_Invalid,

        /// <summary>
        /// 角色
        /// </summary>
        eShopItemType_Hero,

        /// <summary>
        /// 装备
        /// </summary>
        eShopItemType_Equip,
    }

    /// <summary>
    /// The implicit values start at 0 with the invalid member, so a default field means no buy
    /// type.
    /// </summary>
    public enum EnumClientBuyType
    {
        /// <summary>
        /// 无效的
        /// </summary>
        eClientBuyType_Invalid,

        /// <summary>
        /// 金钱
        /// </summary>
        eClientBuyType_Money,

        /// <summary>
        /// 门票
        /// </summary>
        eClientBuyType_Ticket,
    }

    /// <summary>
    /// 地图类型
    /// </summary>
    public enum EnumMapType
    {
        /// <summary>
        /// 普通地图
        /// </summary>
        eMapType_Common,

        /// <summary>
        /// 带敌人的模式
        /// </summary>
        eMapType_Pve,

        /// <summary>
        /// 新的战斗场景
        /// </summary>
        eMapType_New,
    }

    /// <summary>
    /// 杀人的时候的弹屏信息
    /// </summary>
    public enum EnumKillShowType
    {
        /// <summary>
        /// 普通的
        /// </summary>
        eKillType_Common,

        /// <summary>
        /// 大杀特杀
        /// </summary>
        eKillType_KillingSpree,

        /// <summary>
        /// 双杀
        /// </summary>
        eKillType_DoubleKill,

        /// <summary>
        /// 三杀
        /// </summary>
        eKillType_Triplekill,

        /// <summary>
        /// 暴虐
        /// </summary>
        eKillType_Rampage,

        /// <summary>
        /// 主宰
        /// </summary>
        eKillType_Domanating,

        /// <summary>
        /// 势不可挡
        /// </summary>
        eKillType_Unstoppable,

        /// <summary>
        /// 神
        /// </summary>
        eKillType_Godlike,

        /// <summary>
        /// 传奇
        /// </summary>
        eKillType_legend,

        /// <summary>
        /// 四杀
        /// </summary>
        eKillType_Quadrakill,

        /// <summary>
        /// 五杀
        /// </summary>
        eKillType_Pentakill,

        /// <summary>
        /// 团灭
        /// </summary>
        eKillType_Terminator,

        /// <summary>
        /// 复仇
        /// </summary>
        eKillType_Revenge,

        // Names used by PlayerBase.RefreshKillerType; a name of the same kill shares its value.
        EKST_FirstBlood,
        EKST_AmazingKill,
        EKST_WowKill,
        EKST_None = eKillType_Common,
        EKST_GaintKill = eKillType_KillingSpree,
        EKST_DoubleKill = eKillType_DoubleKill,
        EKST_TripleKill = eKillType_Triplekill,
        EKST_BrutalSlaughter = eKillType_Rampage,
        EKST_Zelinan = eKillType_legend,
        EKST_QuadraKill = eKillType_Quadrakill,
        EKST_PentaKill = eKillType_Pentakill,
    }
    /// <summary>
    /// 战斗场景
    /// </summary>
    public enum EnumBattleScene
    {
        /// <summary>
        /// 简易战斗场景
        /// </summary>
        eBattleScene_Easy = 1,

        /// <summary>
        /// 高品质战斗场景
        /// </summary>
        eBattleScene_High = 2,
    }

    /// <summary>
    /// 选择步骤
    /// </summary>
    public enum EnumSelectStep
    {
        /// <summary>
        /// 无
        /// </summary>
        eSelectStep_None,

        /// <summary>
        /// 选中
        /// </summary>
        eSelectStep_Select,

        /// <summary>
        /// 准备
        /// </summary>
        eSelectStep_Prepare,
    }

    /// <summary>
    /// 匹配模式
    /// </summary>
    public enum EnumMathMode
    {
        /// <summary>
        /// The members are numbered implicitly from 0, so inserting or reordering them shifts the
        /// value of every member after it.
        /// </summary>
        EnumMathMode_NONE,
        /// <summary>
        /// 对战模式。有时间和积分限制。假的匹配服务器，实际上为大厅模式
        /// </summary>
     EnumMathMode_FightMode,
        /// <summary>
        /// 训练模式，没有时间与积分的限制。
        /// </summary>
        EnumMathMode_TrainingMode,
        /// <summary>
        /// 冒险模式
        /// </summary>
        EnumMathMode_AdventureMode,
        /// <summary>
        /// 自由模式
        /// </summary>
        EnumMathMode_FreeMode,
        /// <summary>
        /// 教学模式
        /// </summary>
        EnumMathMode_Tutorial,
        /// <summary>
        /// 剧情模式
        /// </summary>
        EnumMathMode_Story
    }
    #region PVE道具
    /// <summary>
    /// PVE道具
    /// </summary>
    public enum EnumPveItem
    {
        EnumPveItem_Invalid,

        /// <summary>
        /// 传送门
        /// </summary>
        EnumPveItem_Eployment,
        
        /// <summary>
        /// 石头
        /// </summary>
        EnumPveItem_Stone,

        /// <summary>
        /// 时空
        /// </summary>
        EnumPveItem_SpaceTime,
    }
    
    #endregion

    #region 新手引导状态
    /// <summary>
    /// 新手引导状态
    /// </summary>
    public enum EnumTutorialType
    {
        /// <summary>
        /// 无效的操作
        /// </summary>
        eTutorialType_Invalid,

        /// <summary>
        /// 关于事件的
        /// </summary>
        eTutorialType_Event,

        /// <summary>
        /// 关于UI面板操作的
        /// </summary>
        eTutorialType_Dialog,
    }
    #endregion

    /// <summary>
    /// The implicit value 0 is NONE, so a default field means no active skill.
    /// </summary>
    public enum EActiveSkill
    {
        //无主动技能
        ActiveSkill_NONE,
        //购买装备
        ActiveSkill_BuyEquip,
        //复活
        ActiveSkill_Revive,
    }
    /// <summary>
    /// 免费金币领取状态
    /// </summary>
    public enum FreeCoinState
    {
        //还可以领免费金币
        CANRECEIVE,
        //还不能领
        NONRECEIVE,
        //今天不能领取
        RECEIVEEND,
    }

    /// <summary>
    /// 录制状态
    /// </summary>
    public enum EnumReplayKitState
    {
        /// <summary>
        /// IDLE is 0, so a default field starts out as not recording.
        /// </summary>
        IDLE,
        RECORDING,
    }

    /// <summary>
    /// The values run from 0 in declaration order. Appending keeps the existing numbers, while
    /// inserting changes them.
    /// </summary>
    public enum RewardVideoType
    {
        MAINMENU,
        SHOP,
        ROLE,
        RETURN,
        RENAME,
        REVIVE,
        GAMESTART,

        // Names used by the ad callers. Each name is a PlayerPrefs key prefix (UserBaseData), so
        // each keeps a value of its own: a value with two names may print as either, and Revive
        // and Rename would then lose their spelling to REVIVE and RENAME.
        Revive,
        LevelFight_RewardVideo,
        StoreUnlock,
        DEATHAD,
        CONTINUEAD,
        GameEnd,
        AddCoin,
        GetFreeCoin,
        Rename,
        RewardVideoType_Release_High,
        storeForFree,
    }
}
