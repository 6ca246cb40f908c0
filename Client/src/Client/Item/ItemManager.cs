/*
 * Spawns, tracks and recycles pickup items on a grid of floor slots, and applies their effects to
 * the players who collect them. InitItemRange raycasts a grid to find the slot positions. Init and
 * the throttled Update then fill free slots up to the scene's counts of random items, coins and
 * moving coins. CreateNewItem and GetNewItem register each item in shared dictionaries: all items,
 * coins, moving coins, and the slot key held by each item id. DeleteItem and DeleteAll remove
 * items and return their behaviours to a per-type pool that GetNewItemBehaviour reuses.
 * ProcessPlayerItem turns a pickup into points, a held item or an immediate effect.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Client.Common;
using Client.Player;
using Client.Scene;
using Client.Tutorial;
using Client.UI;
using Client.UI.UICommon;
using Common;
using Config;
using Effect;
using Game;
using norleTia.Audio;
using UnityEngine;
using Utility.Export;
using Random = UnityEngine.Random;

#endregion

namespace Client.Item
{
    internal class ItemManager : Singleton<ItemManager>
    {
        /// <summary>
        /// Spacing between slots in world units. With the 45-unit extent, grid indices run from -15
        /// to 14 on each axis, so there are at most 30 x 30 = 900 candidate slots.
        /// </summary>
        private const int ITEM_GAP = 3;
        private const uint COIN_ITEM_ID = 301; // 金币 id 301
        private const uint MOVECOIN_ITEM_ID = 302;
        /// <summary>
        /// Drop coins are tracked in m_dicCoinItem together with ordinary coins.
        /// </summary>
        private const uint DROP_COIN_ID = 300;
        /// <summary>
        /// Maps a slot key to its ground position. The key is 10000 * i + j for grid indices i and
        /// j; for example, i = -2 and j = 5 gives -19995.
        /// </summary>
        private Dictionary<int, Vector3> itemRanges = new Dictionary<int, Vector3>();
        /// <summary>
        /// Holds the same keys as itemRanges, in a list so a random position can be indexed.
        /// </summary>
        private List<int> itemRangeList = new List<int>();
        /// <summary>
        /// Gates spawning in Update only, not in Init. It is exposed through IsAllowUpdateItem.
        /// </summary>
        private bool m_bIsAllwoCreateItem = true;
        /// <summary>
        /// The quotas for random items, coins and moving coins, read from the scene data in Init.
        /// </summary>
        private int m_nItemCount = 0;
        private int m_nCoinCount = 0;
        private int m_nMoveCoinCount = 0;
        /// <summary>
        /// Each coin pickup by the role player steps this value through 2, 0, 1 and repeats.
        /// DelayPlayCoinItem appends it to the audio id.
        /// </summary>
        private int curAudioIndex = 1;
        /// <summary>
        /// The first item id in the range that DealRandomItem picks from.
        /// </summary>
        private int m_randomItemStartIndex = 0;
        /// <summary>
        /// Config items with a positive Precent, kept in DataList order. These are the weighted
        /// choices for RandomCreateItem.
        /// </summary>
        private List<DataItem> m_randomDataItems = new List<DataItem>();
        private string m_strItemModelPath = "Model/Item/{0}";

        /// <summary>
        /// Inactive behaviours pooled by type id. They are added at the tail and taken from the
        /// head, so reuse is first in, first out.
        /// </summary>
        private Dictionary<uint, LinkedList<ItemBehaviour>> m_cachedItemBehaviour =
            new Dictionary<uint, LinkedList<ItemBehaviour>>();

        private Dictionary<uint, Item> m_dicAllItem = new Dictionary<uint, Item>();
        private Dictionary<uint, Item> m_dicCoinItem = new Dictionary<uint, Item>();
        private Dictionary<uint, Item> m_dicMoveCoinItem = new Dictionary<uint, Item>();
        /// <summary>
        /// Maps an item id to its slot key. A slot counts as taken while any item holds its key,
        /// and each check is a linear ContainsValue scan.
        /// </summary>
        private Dictionary<uint, int> m_dicItemIndex = new Dictionary<uint, int>();

        /// <summary>
        /// The next item id to hand out. The first item gets 1000, and the value is incremented for
        /// every created item.
        /// </summary>
        private uint m_unAllocItemId = 1000;
        private bool m_hasSuperLaser = false;

        /// <summary>
        /// The time of the last spawn pass, used to throttle Update.
        /// </summary>
        private float m_fSpawnItemLastTime = 0;
        private float m_fSpawnSuperLaserLastTime = 0;

        private IXLog m_log = XLog.GetLog<ItemManager>();

        public void Init()
        {
            // The slot grid must exist before the loops below, which is why InitDataItem runs
            // before any spawn.
            DataScene dataScene = DataSceneManager.Instance.GetDataBySceneId(GameSceneManager.singleton.SceneIndex);

            m_nCoinCount = dataScene.CoinCount;
            m_nItemCount = dataScene.ItemCount;
            m_nMoveCoinCount = dataScene.MoveCoinCount;

            InitDataItem();

            // Creates at most one random item per slot. For example, 20 requested items with 12
            // slots makes at most 12, because the create methods keep retrying random slots until
            // a free one appears and must only run while one is free.
            for (var i = 0; i < m_nItemCount; i++)
            {
                if (i < itemRanges.Count)
                {
                    RandomCreateItem();
                }
            }

            // The break stops the loop once every slot holds an item. Without it, CreateCoinItem
            // would keep searching for a free slot forever.
            while (m_dicCoinItem.Count < m_nCoinCount)
            {
                if (m_dicAllItem.Count < itemRanges.Count)
                {
                    CreateCoinItem();
                }
                else
                {
                    break;
                }
            }

            while (m_dicMoveCoinItem.Count < m_nMoveCoinCount)
            {
                // When every slot is full, this return ends Init before the moving-coin quota is
                // met.
                if (m_dicAllItem.Count >= itemRanges.Count)
                    return;

                CreateMoveCoinItem();
            }
        }

        public void InitDataItem()
        {
            m_randomItemStartIndex = ConfigManager.singleton.GetRandomItemStartIndex();
            m_randomDataItems.Clear();
            List<DataItem> arrList = DataItemManager.Instance.DataList;
            for (int i = 0; i < arrList.Count; i++)
            {
                // Only items with a positive weight take part in random spawning.
                if (arrList[i].Precent > 0)
                {
                    m_randomDataItems.Add(arrList[i]);
                }
            }
            // The slot grid is rebuilt by raycasting every time this method runs.
            InitItemRange();
        }

        public Dictionary<uint, Item> CoinItems
        {
            get { return m_dicCoinItem; }
        }

        public Dictionary<uint, Item> MoveCoinItems
        {
            get { return m_dicMoveCoinItem; }
        }

        private void InitItemRange()
        {
            itemRanges.Clear();
            itemRangeList.Clear();
            var width = 45;
            var height = 45;
            RaycastHit hit;
            var position = Vector3.zero;
            int index = 0;
            // i and j run from -15 to 14, so x and z cover -45 to 42 in steps of 3.
            for (var i = -width / ITEM_GAP; i < width / ITEM_GAP; i++)
            {
                for (var j = -height / ITEM_GAP; j < height / ITEM_GAP; j++)
                {
                    position.x = i * ITEM_GAP;
                    position.z = j * ITEM_GAP;
                    // The ray starts 10 units above y = 0 and reaches down to y = -20.
                    // Physics.Raycast returns the closest hit, so if any other collider sits above
                    // the floor at that point, the slot is dropped.
                    if (
                        Physics.Raycast(position + Vector3.up * 10, -Vector3.up, out hit,
                            30))
                    {
                        if (hit.collider.gameObject.layer == LayerMask.NameToLayer("ItemArea"))
                        {
                            // The slot takes the ground height of the hit. x and z are reset on
                            // every iteration, so reusing position is safe.
                            position.y = hit.point.y;
                            index = 10000 * i + j;
                            itemRanges.Add(index, position);
                        }
                    }
                }
            }
            // The list order follows the dictionary's enumeration order.
            itemRangeList = itemRanges.Keys.ToList();
            m_log.Debug("item count " + itemRangeList.Count);
        }

        public void Update()
        {
            if (!m_bIsAllwoCreateItem)
                return;

            // Spawning runs at most once every 0.2 s, and each pass adds at most one coin, one
            // moving coin and one random item.
            if (Time.time - m_fSpawnItemLastTime < 0.2f)
            {
                return;
            }

            m_fSpawnItemLastTime = Time.time;

            CheckCoinItem();
            CheckRandomItem();
        }

        private void CheckRandomItem()
        {
            if (m_nItemCount == 0)
                return;
            // Counts every non-coin item, moving coins included, against the random-item quota;
            // like Init, it spawns only while a slot is free.
            if (m_dicAllItem.Count - m_dicCoinItem.Count < m_nItemCount && m_dicAllItem.Count < itemRanges.Count)
            {
                RandomCreateItem();
            }
        }

        private void CheckCoinItem()
        {
            // Each quota check also requires a free slot, because the create methods loop until
            // they find one.
            if (m_dicCoinItem.Count < m_nCoinCount && m_dicAllItem.Count < itemRanges.Count)
            {
                CreateCoinItem();
            }

            if (m_dicMoveCoinItem.Count < m_nMoveCoinCount && m_dicAllItem.Count < itemRanges.Count)
            {
                CreateMoveCoinItem();
            }
        }

        public void RandomCreateItem()
        {
            Vector3 localPos = Vector3.zero;

            if (itemRangeList.Count == 0)
            {
                m_log.Debug("itemRangeList.Count is Zero");
                return;
            }

            // Keeps drawing random slot keys until it finds one no item holds. The method
            // therefore needs at least one free slot, or this loop never ends.
            int index = UnityEngine.Random.Range(0, itemRangeList.Count);
            index = itemRangeList[index];
            while (m_dicItemIndex.ContainsValue(index))
            {
                index = UnityEngine.Random.Range(0, itemRangeList.Count);
                index = itemRangeList[index];
            }

            if (itemRanges.ContainsKey(index))
            {
                localPos = itemRanges[index];
            }

            // Jitters the position by up to ±0.5 units in x and z; y stays at the ground height.
            localPos.x += UnityEngine.Random.Range(-0.25f, 0.25f) * 2f;
            localPos.z += UnityEngine.Random.Range(-0.25f, 0.25f) * 2f;

            // Weighted pick: a roll from 1 to 100 is compared against a running sum of Precent.
            // With weights 30, 50 and 20 and a roll of 45, the sums are 30 (below 45) and then 80,
            // so the second item is chosen. If the weights add up to less than the roll, no item
            // matches.
            int allRandom = UnityEngine.Random.Range(1, 101);
            DataItem dataItem = null;
            for (int i = 0, nSum = 0; i < m_randomDataItems.Count; i++)
            {
                nSum = nSum + m_randomDataItems[i].Precent;
                if (nSum >= allRandom)
                {
                    // allRandom is overwritten only on a match, so the error log below shows the
                    // roll that found no item.
                    allRandom = i;
                    dataItem = m_randomDataItems[i];
                    break;
                }
            }

            if (dataItem == null)
            {
                m_log.Error("dataItem == null:" + allRandom);
                return;
            }

            // The slot key is stored with the item, and the slot stays taken until the item is
            // deleted.
            CreateNewItem((uint)dataItem.Id, localPos, index);
        }

        public void CreateCoinItem()
        {
            Vector3 localPos = Vector3.zero;

            if (itemRangeList.Count == 0)
            {
                m_log.Debug("itemRangeList.Count is Zero");
                return;
            }

            // Uses the same free-slot search and ±0.5 jitter as RandomCreateItem, so it has the
            // same need for a free slot.
            int index = UnityEngine.Random.Range(0, itemRangeList.Count);
            index = itemRangeList[index];
            while (m_dicItemIndex.ContainsValue(index))
            {
                index = UnityEngine.Random.Range(0, itemRangeList.Count);
                index = itemRangeList[index];
            }

            if (itemRanges.ContainsKey(index))
            {
                localPos = itemRanges[index];
            }

            localPos.x += UnityEngine.Random.Range(-0.25f, 0.25f) * 2f;
            localPos.z += UnityEngine.Random.Range(-0.25f, 0.25f) * 2f;
            CreateNewItem(COIN_ITEM_ID, localPos, index);
        }

        public void CreateMoveCoinItem()
        {
            Vector3 localPos = Vector3.zero;

            if (itemRangeList.Count == 0)
            {
                m_log.Debug("itemRangeList.Count is Zero");
                return;
            }

            // Uses the same free-slot search as the other create methods; the loop needs a free
            // slot to end.
            int index = UnityEngine.Random.Range(0, itemRangeList.Count);
            index = itemRangeList[index];

            while (m_dicItemIndex.ContainsValue(index))
            {
                index = UnityEngine.Random.Range(0, itemRangeList.Count);
                index = itemRangeList[index];
            }

            if (itemRanges.ContainsKey(index))
            {
                localPos = itemRanges[index];
            }

            localPos.x += UnityEngine.Random.Range(-0.25f, 0.25f) * 2f;
            localPos.z += UnityEngine.Random.Range(-0.25f, 0.25f) * 2f;
            CreateNewItem(MOVECOIN_ITEM_ID, localPos, index);
        }

        /// <summary>
        /// Takes a free slot key only for bookkeeping (a taken one once every slot is taken); the
        /// coin sits at the given position, not at that slot.
        /// </summary>
        public void CreateCoinItemInPosition(Vector3 pos)
        {
            // itemRangeList must not be empty, because a key is read from it before any check.
            int index = UnityEngine.Random.Range(0, itemRangeList.Count);
            index = itemRangeList[index];
            while (m_dicAllItem.Count < itemRanges.Count && m_dicItemIndex.ContainsValue(index))
            {
                index = UnityEngine.Random.Range(0, itemRangeList.Count);
                index = itemRangeList[index];
            }
            // The returned behaviour is ignored. Nothing applies a delay here, so the coin can be
            // picked up at once.
            GetNewItem(COIN_ITEM_ID, pos, index);
        }

        public void CreateCoinsItemInPosition(int nNumber, Vector3 playerPos)
        {
            // All coins of one drop share one slot key, so that key stays taken until every one is
            // deleted; once every slot is taken, a taken key is shared.
            int index = UnityEngine.Random.Range(0, itemRangeList.Count);
            index = itemRangeList[index];
            while (m_dicAllItem.Count < itemRanges.Count && m_dicItemIndex.ContainsValue(index))
            {
                index = UnityEngine.Random.Range(0, itemRangeList.Count);
                index = itemRangeList[index];
            }

            RaycastHit hit;

            // 获取配置中的范围
            float range = ConfigManager.singleton.GetDropGoldRange();

            // Each coin gets its own random landing point within ±range of the player in x and z.
            for (int i = 0; i < nNumber; i++)
            {
                Vector3 rayPosition = playerPos + new Vector3(Random.Range(-range, range), 0, Random.Range(-range, range));
                // If the ray hits a collider outside ItemArea, that coin is skipped. If the ray
                // hits nothing, the coin is still made and keeps the player's y.
                if (
                    Physics.Raycast(rayPosition + Vector3.up * 10, -Vector3.up, out hit,
                        30))
                {
                    if (hit.collider.gameObject.layer == LayerMask.NameToLayer("ItemArea"))
                    {
                        rayPosition.y = hit.point.y;
                    }
                    else
                    {
                        continue;
                    }
                }

                // The cast delay grows with i. For example, i = 3 gives 0.2 + 0.06 = 0.26, and
                // PlayCast then gets 0.26 + 0.015 = 0.275.
                float fDelayTime = 0.2f + (i * 0.02f);
                // Every coin spawns at the player's position, not the landing point, and counts as
                // a coin. Its collider stays off for 1 s.
                ItemBehaviour itemBehaviour = GetNewItem(DROP_COIN_ID, playerPos, index, 1f);
                // GetNewItem returns null when the type is unknown or when CheckDisapearPosition
                // is true. In the second case the item is still registered and active, but it
                // receives no cast.
                if (null != itemBehaviour)
                {
                    // The mesh is hidden, and ItemCastBehaviour gets the delay and the landing
                    // point. A pooled object may already carry that component, so an existing one
                    // is reused.
                    itemBehaviour.SetMeshVisible(false);
                    ItemCastBehaviour itemCast = itemBehaviour.gameObject.GetComponent<ItemCastBehaviour>();
                    if (null == itemCast)
                    {
                        itemCast = itemBehaviour.gameObject.AddComponent<ItemCastBehaviour>();
                    }

                    if (null != itemCast)
                    {
                        itemCast.PlayCast(i * 0.005f + fDelayTime, rayPosition);
                    }
                }
            }
        }

        private IEnumerator DelayCreateItem(int i, Vector3 rayPosition, Vector3 playerPos, int index, float Delaytime)
        {
            yield return new WaitForSeconds(Delaytime);
        }

        public void DeleteAll()
        {
            foreach (Item item in m_dicAllItem.Values)
            {
                ItemBehaviour itemBehaviour = item.Behaviour;

                // Every registered item is deactivated and pooled by type without going through
                // SetGameObjectDisapear. Clearing all four dictionaries then frees every slot.
                itemBehaviour.GameObjectCached.SetActive(false);
                if (m_cachedItemBehaviour.ContainsKey(item.TypeId))
                    m_cachedItemBehaviour[item.TypeId].AddLast(itemBehaviour);
                else
                {
                    LinkedList<ItemBehaviour> lst = new LinkedList<ItemBehaviour>();
                    lst.AddLast(itemBehaviour);
                    m_cachedItemBehaviour[item.TypeId] = lst;
                }

            }

            m_dicAllItem.Clear();
            m_dicCoinItem.Clear();
            m_dicMoveCoinItem.Clear();
            m_dicItemIndex.Clear();

        }

        public void DeleteItem(Item item)
        {
            DeleteItem(item, null);
        }

        public void DeleteItem(Item item, PlayerBase player)
        {
            if (item == null)
                return;

            // Dictionary.Remove ignores missing ids. Removing the slot entry frees the key unless
            // another item, such as a coin from the same drop, still holds it.
            m_dicAllItem.Remove(item.ID);
            m_dicItemIndex.Remove(item.ID);
            if (item.TypeId == COIN_ITEM_ID
                || item.TypeId == DROP_COIN_ID)
            {
                m_dicCoinItem.Remove(item.ID);
            }
            if (item.TypeId == MOVECOIN_ITEM_ID)
            {
                m_dicMoveCoinItem.Remove(item.ID);
            }

            ItemBehaviour itemBehaviour = item.Behaviour;
            // With a player, SetGameObjectDisapear handles the object and the behaviour is not
            // pooled here. Without one, the object is hidden and pooled at once.
            if (player != null)
                itemBehaviour.SetGameObjectDisapear(player);
            else
            {
                itemBehaviour.GameObjectCached.SetActive(false);
                AddToCacheItem(item.TypeId, itemBehaviour);
            }
        }

        public void AddToCacheItem(uint typeId, ItemBehaviour itemBehaviour)
        {
            // Adds to the tail of the type's pool; GetNewItemBehaviour takes from the head.
            if (m_cachedItemBehaviour.ContainsKey(typeId))
                m_cachedItemBehaviour[typeId].AddLast(itemBehaviour);
            else
            {
                LinkedList<ItemBehaviour> lst = new LinkedList<ItemBehaviour>();
                lst.AddLast(itemBehaviour);
                m_cachedItemBehaviour[typeId] = lst;
            }
        }

        public void CreateNewItem(uint unId, Vector3 localPos, int index, float delay = 0)
        {
            // An unknown type id creates nothing, and the slot key is not recorded.
            var dataItem = DataItemManager.Instance.GetDataById((int)unId);
            if (dataItem == null)
                return;

            ItemBehaviour itemBehaviour = GetNewItemBehaviour(dataItem);

            // The position is set as localPosition. New objects are parented under ItemsRoot in
            // GetNewItemBehaviour.
            itemBehaviour.TransCached.localPosition = localPos;
            itemBehaviour.gameObject.SetActive(true);
            itemBehaviour.GameObjectCached.SetActive(true);

            // A positive delay keeps the collider off until DelayEnable turns it back on. The
            // coroutine runs on GameBehaviour.Instance because StartCoroutine needs a
            // MonoBehaviour.
            if (delay > 0.0f)
            {
                itemBehaviour.EnableCollider(false);
                GameBehaviour.Instance.StartCoroutine(DelayEnable(itemBehaviour, delay));
            }

            // Post-increment gives each item a fresh id.
            Item item = new Item(m_unAllocItemId++, unId, itemBehaviour);
            m_dicAllItem.Add(item.ID, item);
            if (item.TypeId == COIN_ITEM_ID ||
                item.TypeId == DROP_COIN_ID)
            {
                m_dicCoinItem.Add(item.ID, item);
            }
            if (item.TypeId == MOVECOIN_ITEM_ID)
            {
                m_dicMoveCoinItem.Add(item.ID, item);
            }
            m_dicItemIndex.Add(item.ID, index);
            itemBehaviour.PlayAnim("SKILL01", false, 1.0f);
            // The result is ignored here, unlike in GetNewItem, so the item stays registered
            // either way.
            itemBehaviour.CheckDisapearPosition();
        }

        public ItemBehaviour GetNewItem(uint unId, Vector3 localPos, int index, float delay = 0)
        {
            // Matches CreateNewItem step for step, except that it returns the behaviour.
            var dataItem = DataItemManager.Instance.GetDataById((int)unId);
            if (dataItem == null)
                return null;

            ItemBehaviour itemBehaviour = GetNewItemBehaviour(dataItem);

            itemBehaviour.TransCached.localPosition = localPos;
            itemBehaviour.gameObject.SetActive(true);
            itemBehaviour.GameObjectCached.SetActive(true);

            if (delay > 0.0f)
            {
                itemBehaviour.EnableCollider(false);
                GameBehaviour.Instance.StartCoroutine(DelayEnable(itemBehaviour, delay));
            }

            Item item = new Item(m_unAllocItemId++, unId, itemBehaviour);
            m_dicAllItem.Add(item.ID, item);
            if (item.TypeId == COIN_ITEM_ID ||
                item.TypeId == DROP_COIN_ID)
            {
                m_dicCoinItem.Add(item.ID, item);
            }
            if (item.TypeId == MOVECOIN_ITEM_ID)
            {
                m_dicMoveCoinItem.Add(item.ID, item);
            }
            m_dicItemIndex.Add(item.ID, index);
            itemBehaviour.PlayAnim("SKILL01", false, 1.0f);
            // A true result means null is returned, yet the item has already been registered and
            // activated above.
            if (itemBehaviour.CheckDisapearPosition())
            {
                return null;
            }

            return itemBehaviour;
        }

        private IEnumerator DelayEnable(ItemBehaviour itemBehaviour, float delay)
        {
            yield return new WaitForSeconds(delay);
            // Runs after delay seconds whatever has happened to the item in the meantime.
            itemBehaviour.EnableCollider(true);
        }

        public void EnableItems(bool enabled)
        {
            // Affects only registered items, not behaviours waiting in the pool.
            foreach (KeyValuePair<uint, Item> kvp in m_dicAllItem)
            {
                Item item = kvp.Value;
                item.Behaviour.SetEnable(enabled);
            }
        }

        public void ProcessPlayerItem(Item item, PlayerBase player)
        {
            if (null == item || null == player)
                return;

            // Dead players neither collect the item nor remove it.
            if (player.IsDead)
                return;

            DataItem dataItem = DataItemManager.Instance.GetDataById((int)item.TypeId);
            if (dataItem == null)
                return;

            ProcessPlayerItem(dataItem, player);

            // The item is removed only after its effect is applied. The tutorial check in the
            // other overload relies on this, because the collected coin is still counted when that
            // check runs.
            if (dataItem.Disappear)
                DeleteItem(item, player);
        }

        public void ProcessPlayerItem(DataItem dataItem, PlayerBase player, bool isUse = false)
        {
            // ExtraPoint is added whether the item is held or applied.
            player.Point += dataItem.ExtraPoint;
            player.LastPoint += dataItem.ExtraPoint;

            // A pickable item replaces the player's held item unless isUse is set, which applies
            // it now instead. The UI refresh and pickup sound happen only for the role player.
            if (dataItem.Pickable && !isUse)
            {
                player.CurrentItem = dataItem;
                if (player.IsRole)
                {
                    DlgControl.singleton.RefreshItem();
                    AudioManager.singleton.Play("item_pickup");
                }
            }
            else
            {
                switch ((EnumFightItemType)dataItem.TypeID)
                {
                    case EnumFightItemType.eFightItemType_Gesture:
                        // Param is the target player type. The random type becomes 1, 2 or 3,
                        // since Random.Range excludes its int upper bound. The WUDI type returns
                        // early, which skips the effect and audio at the end of the method.
                        int nCurRoleType = dataItem.Param;
                        if (nCurRoleType == PlayerBase.PLAYER_TYPE_RANDOM)
                        {
                            nCurRoleType = Random.Range(1, 4);
                        }
                        else if (nCurRoleType == PlayerBase.PLAYER_TYPE_WUDI)
                        {
                            player.ChangePlayerTypeDuration(nCurRoleType, dataItem.Duration);
                            return;
                        }
                        player.ChangePlayerType(nCurRoleType);
                        break;
                    case EnumFightItemType.eFightItemType_ChangeSpeedValue://速度变化
                        // A non-zero Range targets the player that GetNearestPlayer finds within
                        // that range, with a delayed change, and does nothing when none is found.
                        // A Range of 0 applies the change to the picker directly.
                        if (dataItem.Range != 0)
                        {
                            PlayerBase playerTarget = player.GetNearestPlayer(dataItem.Range);
                            if (playerTarget != null)
                            {
                                playerTarget.DealyChangeAddedSpeed(dataItem.Param, dataItem.Duration);
                            }
                        }
                        else
                        {
                            player.ChangeAddedSpeed(dataItem.Param, dataItem.Duration);
                        }
                        break;
                    case EnumFightItemType.eFightItemType_CurseMoveReserve:
                        // This effect only does something with a non-zero Range.
                        if (dataItem.Range != 0)
                        {
                            PlayerBase playerTarget = player.GetNearestPlayer(dataItem.Range);
                            if (playerTarget != null)
                            {
                                playerTarget.DealyChangeReverseDir(dataItem.Duration);
                            }
                        }
                        break;
                    case EnumFightItemType.eFightItemType_StopMove:
                        int stagnateSpeed = player.RealSpeed * dataItem.Param / 100;
                        // Stops the picker for dataItem.Duration.
                        player.StopMoveImmediately(dataItem.Duration);
                        break;
                    case EnumFightItemType.eFightItemType_ChangePoints:
                        // Param is added on top of ExtraPoint. AddedSpeedSkillTime grows by the
                        // config value / 100; for example, 50 adds 0.5.
                        player.Point += dataItem.Param;
                        player.LastPoint += dataItem.Param;
                        player.AddedSpeedSkillTime += ConfigManager.singleton.GetRecoverAddSpeedValue()/100.0f;
                        // The sound is compared against the CommonDefine ids, not this class's
                        // constants, and plays only for items other than coins.
                        if (dataItem.Id != CommonDefine.COIN_ITEM_ID && dataItem.Id != CommonDefine.DROP_COIN_ID)
                        {
                            if (player.IsRole)
                            {
                                AudioManager.singleton.Play("pickup_moneyman");
                            }
                        }

                        // 新手引导的状态判断
                        if (TutorialManager.singleton.IsTutorialState)
                        {

                            if (TutorialManager.singleton.IsCurrentTutorialState(EnumTutorialState.EnumTutoralWithCoins))
                            {
                                // A count of 1 means the coin being collected is the last one,
                                // because DeleteItem runs only after this method returns.
                                if (m_dicCoinItem.Count == 1)
                                    // 最后一个豆子
                                    TutorialManager.singleton.ChangeTutorialState(
                                        EnumTutorialState.EnumTutoralWithMonster);
                            }
                        }
                        break;
                    case EnumFightItemType.eFightItemType_Protect:
                        player.EnterProtect(dataItem.Duration);
                        break;
                    case EnumFightItemType.eFightItemType_Bounce:
                        // Each player in range is pushed along the direction from the picker to
                        // that player.
                        List<PlayerBase> playersMat = player.GetPlayersInRange(dataItem.Range);
                        for (int i = 0; i < playersMat.Count; i++)
                        {
                            playersMat[i].OnBeAttack(playersMat[i].Pos-player.Pos);
                        }
                        break;
                    case EnumFightItemType.eFightItemType_CreateItem://计时消失
                        Vector3 localPos = player.Pos;
                        // Builds a slot key from the floored grid cell. For example, x = -4.5 and
                        // z = 7 give -2 * 10000 + 2 = -19998. The free-slot check is skipped here,
                        // and Duration becomes the collider delay of the new item.
                        int index = Mathf.FloorToInt(localPos.x / ITEM_GAP) * 10000 +
                                    Mathf.FloorToInt(localPos.z / ITEM_GAP);
                        CreateNewItem((uint)dataItem.Param, localPos, index, dataItem.Duration);
                        break;
                    case EnumFightItemType.eFightItemType_RandomItem:
                        // Param is the number of consecutive ids to choose from.
                        DealRandomItem(dataItem.Param, player);
                        break;
                    default: break;
                }

                if (dataItem.UsingEffectId > 0)
                {
                    // The effect is played only when its config entry exists.
                    if (DataEffectManager.Instance.GetDataById(dataItem.UsingEffectId) != null)
                    {
                        EffectManager.singleton.PlayEffect(dataItem.UsingEffectId, player);
                    }
                }
                if (player.IsRole && !String.IsNullOrEmpty(dataItem.UsingAudioId))
                {
                    // A coin with COIN_ITEM_ID only advances curAudioIndex; any other item plays
                    // its audio id directly.
                    if (dataItem.Id == COIN_ITEM_ID)
                    {
                        curAudioIndex = (curAudioIndex + 1) % 3;
                    }
                    else
                        AudioManager.singleton.Play(dataItem.UsingAudioId);
                }
            }
        }

        private IEnumerator DelayPlayCoinItem(DataItem dataItem, float delay)
        {
            yield return new WaitForSeconds(delay);
            // Plays the audio id with the current index appended as a digit.
            AudioManager.singleton.Play(dataItem.UsingAudioId+curAudioIndex);
        }

        private void DealRandomItem(int count, PlayerBase player)
        {
            // The int upper bound is exclusive: a start of 100 and a count of 5 picks an id from
            // 100 to 104. The chosen item goes through the same pickable check as any other item,
            // so it may end up held.
            int index = UnityEngine.Random.Range(m_randomItemStartIndex, m_randomItemStartIndex + count);
            DataItem dataItem = DataItemManager.Instance.GetDataById(index);
            if (dataItem == null)
            {
                return;
            }
            ProcessPlayerItem(dataItem, player);
        }

        private ItemBehaviour GetNewItemBehaviour(DataItem item)
        {
            ItemBehaviour itemBehaviour = null;
            uint typeID = (uint)item.Id;

            // A pooled behaviour is returned as is, keeping its previous parent and components.
            if (m_cachedItemBehaviour.ContainsKey(typeID))
            {
                LinkedList<ItemBehaviour> lst = m_cachedItemBehaviour[typeID];
                if (lst.Count > 0)
                {
                    itemBehaviour = lst.First.Value;
                    lst.RemoveFirst();
                    return itemBehaviour;
                }
            }
            // For example, a ModelFile of "coin" loads "Model/Item/coin".
            string strResPath = string.Format(m_strItemModelPath, item.ModelFile);
            GameObject itemPrefab = Resources.Load(strResPath) as GameObject;

            if (null == itemPrefab)
            {
                m_log.Error(string.Format("null == itemPrefab:{0}", strResPath));
            }

            // The prefab is wrapped in an empty parent named after the model, and that parent sits
            // at the origin of ItemsRoot.
            GameObject go = new GameObject(item.ModelFile);
            GameObject model = UnityEngine.Object.Instantiate(itemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            model.transform.parent = go.transform;

            Transform trans = go.transform;
            trans.parent = GameBehaviour.Instance.ItemsRoot;
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
            trans.localEulerAngles = Vector3.zero;

            // 挂载itemBehaviour
            itemBehaviour = model.AddComponent<ItemBehaviour>();

            return itemBehaviour;
        }

        public void LoadConfig()
        {
        }

        public bool IsAllowUpdateItem
        {
            // Turning this off stops only the spawning in Update. Existing items stay.
            get { return m_bIsAllwoCreateItem; }
            set { m_bIsAllwoCreateItem = value; }
        }
    }

}
