/*
 * Gives one access point to the user data singletons. Init must run before store data is used so
 * that saved purchases are loaded. Save flushes PlayerPrefs and then writes the purchase list.
 */
using UnityEngine;

using Common;
using Game;
using Client.Game.BaseMoudle.Data.@dynamic.UserData;



namespace Client.Data.User
{
    class UserDataCenter : Singleton<UserDataCenter>
    {
        public void Init()
        {
            // Only store data needs loading; base and battle data read PlayerPrefs on each access.
            Singleton<UserStoreData>.singleton.Init();
        }


        public UserBaseData BaseData
        {
            get { return Singleton<UserBaseData>.singleton; }
        }

        public UserStoreData StoreData
        {
            get { return Singleton<UserStoreData>.singleton; }
        }

        public UserBattleData BattleData
        {
            get { return Singleton<UserBattleData>.singleton; }
        }

        public UserFreeCoinData FreeCoinData
        {
            get { return Singleton<UserFreeCoinData>.singleton; }
        }
       
        public void Save()
        {
            PlayerPrefs.Save();
            StoreData.SaveStoreData();
        }             
    }
}
