/*
 * Holds the game's tuning numbers, sound names and display colors as settable properties, and
 * fills them from one XML element at a time. Load walks that element's direct children once and
 * lower-cases each tag name. It then picks the single matching property and converts the tag's
 * text to that property's type. Calling Load again on the same instance overwrites only the values
 * whose tags appear in the new element, so several elements can be layered and the last one wins.
 * Nothing here checks ranges or relations between values: each value is stored as parsed, or keeps
 * its type default when its tag is never seen.
 */
using System;
using System.Globalization;
using System.Xml;
using UnityEngine;

namespace Config
{
    /// <summary>
    /// Every member is public and settable, so code outside Load may change values after loading,
    /// and every reader of the same instance sees the change.
    /// </summary>
    class ConfigData
    {
        /// <summary>
        /// Unsigned and read with Convert.ToUInt32, so the file must hold a whole number of zero or
        /// more; text such as "-1" makes Load throw an OverflowException.
        /// </summary>
        public uint PlayerAICount { get; set; }//AI角色数量
        /// <summary>
        /// Also read as unsigned; Load does not compare it with PlayerAICount, so a value larger
        /// than the total loads without complaint.
        /// </summary>
        public uint SimplePlayerAICount { get; set; }//必须拥有且仅拥有的简单AI数量
        public uint Language { get; set; }//游戏语言。请使用LanguageType
        /// <summary>
        /// Fractional values like this one are parsed as double under the invariant culture and
        /// then narrowed to float, so "0.1" is stored as the nearest float rather than exactly.
        /// </summary>
        public float ItemSpeed { get; set; }//丝带抛出的速度
        /// <summary>
        /// Integer values like this one are parsed by Convert.ToInt32 with no culture argument; "3"
        /// loads, while "3.0" or an empty tag throws a FormatException.
        /// </summary>
        public int ItemHP { get; set; }//丝带被异物碰撞后扣除的血量
        public int GameTime { get; set; }//每局持续时间
        public int TutorialBattleTime { get; set; }//教程对战时间
        public float ProtectTime { get; set; }//被击中后的无敌时间
        public float FlyDistance { get; set; }//被击中后体态后飘的距离
        public float FlyDuration { get; set; }//被击中后后飘的时间
        public float AfterFlyDuration { get; set; }//被击中后后飘后摔倒的有敌时间
        public float StiffDuration { get; set; }//被击中后后摔倒停顿的时间
        public int JungleSpeed { get; set; }//丛林奔跑时的速度千分比
        public int RandomItemStartIndex { get; set; }//所有随机丝带id的起始值。自动随机上的丝带会依次+1，比如起始值为6030，那么第一个随机丝带为6030，第二个为6031 
        public int InitRadius { get; set; }//角色初始化时，随机丝带的随机位置半径
        public int DeadRange { get; set; }//其它角色离自己太近了就丝带死亡，这个是设置一个最小死亡距离，只有比离这个距离更近其他人才会丝带死亡
        public int SearchRange { get; set; }//移动时寻找丝带的范围
        public int CoinItemCount { get; set; }//随机所有角色周围的金币数量
        public int MoveCoinItemCount { get; set; }//在移动过程中不停掉落的金币数量
        /// <summary>
        /// Fractional, so values such as "0.25" are accepted for this interval.
        /// </summary>
        public float MoveCoinItemSpeed { get; set; }//移动过程中掉落的金币数量出现的最短时间间隔
        public int RandomItemCount { get; set; }//随机所有角色周围的随机丝带
        public int SearchDuration { get; set; }//寻找丝带的间隔时间
        public float AnimSpeedFactor { get; set; }//奔跑时的动画速度倍率
        public int AIWarningRange { get; set; }//进入奔跑状态的视野触发距离
        public float AIWarningDuration { get; set; }//进入奔跑状态的最小间隔。拾取一个丝带后无论是否进入奔跑状态，都会进入最小间隔的无敌状态
        public float TurnDuration { get; set; }//角色转身所需的时间
        public float CoinPCoinPickUpTime { get; set; }//金币吸引周围金币的持续时间
		public int ControllerRange { get; set; }//周围角色视野
        public int ADCoin { get; set; }//观看广告可获取的游戏币
        public int EverydayADCoinTime { get; set; }//每日获取游戏币的次数

        public string WatchADCoinDuration { get; set; }//每日可以观看广告次数

        public int CountdownFreeCoin { get; set; }//倒计时领取免费游戏币的倒计时持续时间

        public int SpeedSkillValue { get; set; }//出束速度技能提升速度千分比
        public int SpeedSkillDuration { get; set; }//丝带出束速度技能持续时间
        public int SpeedSkillCooldown { get; set; }//丝带出束速度技能冷却时间

        /// <summary>
        /// Sound entries hold the tag's text as it stands, with no check that anything by that name
        /// exists.
        /// </summary>
        public string Music_BGM { get; set; }
        public string Music_Drug { get; set; }
        public string Music_PickItem { get; set; }
        public string Music_BeAttack { get; set; }
        public string Music_Bomb { get; set; }
        public string Music_Warn { get; set; }
        public string Music_2Kill { get; set; }
        public string Music_3Kill { get; set; }
        public string Music_4Kill { get; set; }
        public string Music_5Kill { get; set; }
        public string Music_6Kill { get; set; }
        public string Music_Btn { get; set; }

        /// <summary>
        /// Color entries are stored as raw text and are not parsed into a color here; an absent tag
        /// leaves null.
        /// </summary>
        public string winNameColor { get; set; }//胜利结束界面颜色
        public string deathNameColor { get; set; }//死亡结束界面颜色



        public float ScreenRatio { get; set; }//屏幕下滑大小

		public float MaxEnergyValue { get; set; }//体力的最大值
		public float AddSpeedConsume { get; set; }//加速消耗的体力
		public float InitAddedSpeed { get; set; }//初始人物加速度
		public float DoubleKillDuration { get; set; }//双杀时间
		public float TripleKillDuration { get; set; }//三杀时间
		public float MutilKillDuration { get; set; }//四杀、五杀等时间
	    public float AddedSpeed { get; set; }//加速度
	    public float AttackTurnDuration { get; set; }//攻击时角色转身所需的时间
        /// <summary>
        /// A public field rather than a property; readers see no difference, but it can be passed
        /// by ref where the properties cannot.
        /// </summary>
        public float RecoverAddSpeedValue;

        public float SelfMapIconSize { get; set; }//小地图上自己的icon大小
        public float OtherMapIconSize { get; set; }//小地图上队友的icon大小
        public float EnemyMapIconSize { get; set; }//小地图上敌人的icon大小
        public float RotatingDistance { get; set; }//角色顺时针自转的距离

        /// <summary>
        /// The drop-gold group mixes types: six fractional values and one int, DropGolddenominator,
        /// each parsed by its own type's rules.
        /// </summary>
        public float DropGoldRatio { get; set; }//角色死亡后，生成金币的个数占被撞死时身上丝带数量的百分比
        public float DropGoldRange { get; set; }//角色死亡后，金币下落波及到的范围
        public float DropGoldSpeed { get; set; }//角色死亡后，金币下落后向外扩散的速度
        public float DropGoldHigh { get; set; }//角色死亡后，金币下落的初始高度
        /// <summary>
        /// An int, unlike the fractional drop-gold values around it, so "2.5" in its tag throws
        /// while the scale tags accept fractions.
        /// </summary>
        public int DropGolddenominator { get; set; }//角色死亡后，金币下落分几波，分母越大金币越集中，一般是大于2的自然数
        /// <summary>
        /// Min and max scale are read independently; Load does not check that the minimum is below
        /// the maximum.
        /// </summary>
        public float DropGoldMinScale { get; set; }//角色死亡后，金币缩放的最小比例
        public float DropGoldMaxScale { get; set; }//角色死亡后，金币缩放的最大比例

        /// <summary>
        /// Copies every recognised child element of one config node into the matching property;
        /// returns false only when the node is null.
        /// </summary>
        public bool Load(XmlNode configNode)
        {
            // A null node returns before any property is touched, so the instance keeps exactly
            // the values it already had.
            if (null == configNode)
                return false;

            // Child names are compared in lower case, so tag case in the file does not matter.
            // Unknown tags are skipped, and properties whose tag is absent keep their previous
            // value.
            foreach (XmlNode node in configNode.ChildNodes)
            {
                // Several tag names differ from the property names they fill: "coincount",
                // "movecoincount" and "movecoinspeed" fill the CoinItem properties, "controlrange"
                // fills ControllerRange, "recovervalue" fills RecoverAddSpeedValue, and
                // "attackturndurarion" must be spelled that way in the file.
                switch (node.Name.ToLower())
                {
                    // Each case only assigns, so if a tag occurs twice in one element the later
                    // occurrence wins; XML comment children are named "#comment" and text children
                    // "#text", which match no case and are skipped.
                    case "playeraicount":
                        // Convert throws on text that is not a number, which stops the loop.
                        // Properties set from earlier tags stay set and later ones are not read.
                        PlayerAICount = Convert.ToUInt32(node.InnerText);
                        break;
                    case "simpleplayeraicount":
                        SimplePlayerAICount = Convert.ToUInt32(node.InnerText);
                        break;
                    case "language":
                        // Any non-negative number loads; nothing here compares it against a list
                        // of known languages.
                        Language = Convert.ToUInt32(node.InnerText);
                        break;
                    case "gametime":
                        // Convert.ToInt32 accepts leading and trailing spaces, so " 180 " loads as
                        // 180.
                        GameTime = Convert.ToInt32(node.InnerText);
                        break;
                    case "protecttime":
                        // With the invariant culture, "0.5" reads as one half even on a device
                        // whose culture uses a comma as decimal separator; "0,5" is read with the
                        // comma as a group separator, giving 5.
                        ProtectTime = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "flydistance":
                        FlyDistance = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "flyduration":
                        FlyDuration = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "afterflyduration":
                        AfterFlyDuration = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "stiffduration":
                        StiffDuration = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "turnduration":
                        TurnDuration = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "animspeedfactor":
                        // A plain multiplier stored as float; "1" and "1.0" both load as 1.
                        AnimSpeedFactor = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "speedskillvalue":
                        SpeedSkillValue = Convert.ToInt32(node.InnerText);
                        break;
                    case "speedskillduration":
                        SpeedSkillDuration = Convert.ToInt32(node.InnerText);
                        break;
                    case "speedskillcooldown":
                        SpeedSkillCooldown = Convert.ToInt32(node.InnerText);
                        break;
                    case "junglespeed":
                        JungleSpeed = Convert.ToInt32(node.InnerText);
                        break;
                    case "randomitemstartindex":
                        // Negative values load too; no lower bound is enforced here.
                        RandomItemStartIndex = Convert.ToInt32(node.InnerText);
                        break;
                    case "initradius":
                        InitRadius = Convert.ToInt32(node.InnerText);
                        break;
                    case "deadrange":
                        DeadRange = Convert.ToInt32(node.InnerText);
                        break;
                    case "searchrange":
                        SearchRange = Convert.ToInt32(node.InnerText);
                        break;
                    case "searchduration":
                        SearchDuration = Convert.ToInt32(node.InnerText);
                        break;
                    case "aiwarningrange":
                        AIWarningRange = Convert.ToInt32(node.InnerText);
                        break;
                    case "aiwarningduration":
                        // This duration is fractional while the neighbouring AIWarningRange is an
                        // int, so of the pair only this one accepts "1.5".
                        AIWarningDuration = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    // The file tag is "coincount", not "coinitemcount".
                    case "coincount":
                        CoinItemCount = Convert.ToInt32(node.InnerText);
                        break;
                    case "movecoincount":
                        MoveCoinItemCount = Convert.ToInt32(node.InnerText);
                        break;
                    case "movecoinspeed":
                        MoveCoinItemSpeed = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "randomitemcount":
                        RandomItemCount = Convert.ToInt32(node.InnerText);
                        break;
                    // The file tag is "controlrange", not "controllerrange".
                    case "controlrange":
                        ControllerRange = Convert.ToInt32(node.InnerText);
                        break;
					case "dropgoldratio":
                        // Stored exactly as written; whether the file holds a fraction such as 0.5
                        // or a percentage such as 50 is decided by the code that reads it, not
                        // here.
                        DropGoldRatio = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
					case "dropgoldrange":
                        DropGoldRange = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
					case "dropgoldspeed":
                        DropGoldSpeed = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
					case "dropgoldhigh":
                        DropGoldHigh = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "itemspeed":
                        ItemSpeed = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "itemhp":
                        ItemHP = Convert.ToInt32(node.InnerText);
                        break;
                    case "music_bgm":
                        // Text tags keep InnerText unchanged, surrounding spaces included, because
                        // nothing trims them, unlike number tags, whose parsers ignore such
                        // spaces.
                        Music_BGM = node.InnerText;
                        break;
                    case "music_drug":
                        Music_Drug = node.InnerText;
                        break;
                    case "music_pickitem":
                        Music_PickItem = node.InnerText;
                        break;
                    case "music_beattack":
                        Music_BeAttack = node.InnerText;
                        break;
                    case "music_bomb":
                        Music_Bomb = node.InnerText;
                        break;
                    case "music_warn":
                        Music_Warn = node.InnerText;
                        break;
                    case "music_2kill":
                        Music_2Kill = node.InnerText;
                        break;
                    case "music_3kill":
                        Music_3Kill = node.InnerText;
                        break;
                    case "music_4kill":
                        Music_4Kill = node.InnerText;
                        break;
                    case "music_5kill":
                        Music_5Kill = node.InnerText;
                        break;
                    case "music_6kill":
                        Music_6Kill = node.InnerText;
                        break;
                    case "music_btn":
                        Music_Btn = node.InnerText;
                        break;
                    case "screenratio":
                        // Loaded like any other float; a value of 0 is accepted, and nothing
                        // divides by it here.
                        ScreenRatio = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "maxenergyvalue":
                        // The energy values are all fractional, so both MaxEnergyValue and
                        // AddSpeedConsume accept values such as 0.5.
                        MaxEnergyValue = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "addspeedconsume":
                        AddSpeedConsume = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "initaddedspeed":
                        InitAddedSpeed = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "addedspeed":
                        AddedSpeed = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    // The tag is matched with this exact spelling.
                    case "attackturndurarion":
                        AttackTurnDuration = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    // RecoverAddSpeedValue is a public field, not a property, and is filled from
                    // the "recovervalue" tag.
                    case "recovervalue":
                        RecoverAddSpeedValue = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;

                    case "mutilkillduration":
                        // The three kill windows are read separately; Load does not require them
                        // to be in any order of size.
                        MutilKillDuration = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "doublekillduration":
                        DoubleKillDuration = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "triplekillduration":
                        TripleKillDuration = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    
                    case "winnamecolor":
                        // No color parsing happens on load, so a malformed value is not reported
                        // here.
                        winNameColor = node.InnerText;
                        break;
                    case "deathnamecolor":
                        deathNameColor = node.InnerText;
                        break;
                    case "selfmapiconsize":
                        SelfMapIconSize = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "othermapiconsize":
                        OtherMapIconSize = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "enemymapiconsize":
                        EnemyMapIconSize = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "rotatingdistance":
                        RotatingDistance = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    // The rest of the drop-gold tags are read here; their order does not matter
                    // because each tag sets only its own property.
                    case "dropgolddenominator":
                        DropGolddenominator = Convert.ToInt32(node.InnerText);
                        break;
                    case "dropgoldminscale":
                        DropGoldMinScale = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "dropgoldmaxscale":
                        DropGoldMaxScale = (float)Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "tutorialbattletime":
                        // An int like GameTime, so both battle lengths are whole numbers in the
                        // file.
                        TutorialBattleTime = Convert.ToInt32(node.InnerText);
                        break;
                    case "adcoin":
                        ADCoin = Convert.ToInt32(node.InnerText);
                        break;
                    case "everydayadcointime":
                        EverydayADCoinTime = Convert.ToInt32(node.InnerText);
                        break;
                    // Kept as raw text with no number conversion, unlike the other ad-coin values.
                    case "watchadcoinduration":
                        WatchADCoinDuration = node.InnerText;
                        break;
                    case "countdownfreecoin":
                        // Last tag handled; a tag absent from this switch, however it is named,
                        // leaves no trace on the instance.
                        CountdownFreeCoin = Convert.ToInt32(node.InnerText);
                        break;
                }


            }


            // True even if no tag matched.
            return true;
        }
    }
}
