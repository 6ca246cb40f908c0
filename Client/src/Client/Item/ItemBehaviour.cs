/*
 * Drives the scene object of a single dropped item: the coin that moves by itself, its pickup by
 * players, and its return to the item cache. Awake caches the parent object, renderers, rigidbody,
 * collider and an ItemAI, and FixedUpdate then steps that AI each physics tick while
 * UpdatePositionAndDir slides the model along a smoothed heading. Collisions and triggers either
 * turn a moving coin away from Block or Jinbi layers or hand the item and player to ItemManager.
 * SetGameObjectDisapear then runs a coroutine that flies the item into the player, deactivates the
 * parent and gives this behaviour back to ItemManager's cache under the item's TypeId.
 */
using Common;
using Config;
using Client.Common;
using Client.Effect;
using Client.Player;
using norleTia.Audio;
using System;
using System.Collections;
using Client.UI.UICommon;
using UnityEngine;

namespace Client.Item
{
    public class ItemBehaviour : MonoBehaviour
    {
        public Transform TransCached { get { return m_transformCached; } }
        public GameObject GameObjectCached { get { return m_gameObjectCached; } }

        public Item Item { get; set; }

        private Animation m_anim = null;
        private float m_fMoveCoinSpeed = 0f;
        private Renderer[] m_renderers;
        private Rigidbody m_rigidBody = null;
        private Vector2 m_vec2ModelShowDir = Vector2.up;

        private GameObject m_gameObjectModel;
        private Vector2 m_vec2Direction = Vector2.left;

        /// <summary>
        /// Set in Awake to this component's own transform, while m_gameObjectCached holds the
        /// parent's object.
        /// </summary>
        private Transform m_transformCached = null;

        private GameObject m_gameObjectCached = null;

        private IXUISprite m_xuiSprite = null;
        private IXUISprite m_xuiSpriteFly = null;
        private IXUILabel m_xuiLabel = null;
        private ItemAI m_coinItemAI;

        private BoxCollider m_boxCollider = null;

        private string m_strSpriteName;

        /// <summary>
        /// Static, so every item shares one counter; it starts at 0.
        /// </summary>
        private static byte m_currentCoinSoundId;
        private static byte CurrentCoinSoundId
        {
            // Cycles through 1 to 5 on each read, so the first read returns 1 and a read after 5
            // wraps back to 1.
            get
            {
                if (m_currentCoinSoundId < 5)
                    m_currentCoinSoundId++;
                else
                    m_currentCoinSoundId = 1;

                return m_currentCoinSoundId;
            }
        }

        public bool GetColliderEnable()
        {
            return m_boxCollider.enabled;
        }

        public void EnableCollider(bool bEnable)
        {
            if (null != m_boxCollider)
            {
                m_boxCollider.enabled = bEnable;
            }
        }

        public void SetLabel(string strInfo)
        {
            if (m_xuiLabel != null)
            {
                m_xuiLabel.SetText(strInfo);
            }
        }

        public void SetSprite(string strSpriteName)
        {
            // The base name is stored so SetEnable can later switch between it and its "_gray"
            // variant.
            m_strSpriteName = strSpriteName;
            if (m_xuiSprite != null)
            {
                m_xuiSprite.SetSprite(strSpriteName);
            }

            if (m_xuiSpriteFly != null)
            {
                m_xuiSpriteFly.SetSprite("Fly_big");
            }
        }

        public void SetEnable(bool enabled)
        {
            if (m_xuiSprite == null)
            {
                return;
            }
            if (!enabled)
            {
                m_xuiSprite.SetSprite(m_strSpriteName + "_gray");
            }
            else
            {
                m_xuiSprite.SetSprite(m_strSpriteName);
            }
        }

        public void SetMeshVisible(bool isVisible)
        {
            for (int i = 0; i < m_renderers.Length; i++)
            {
                m_renderers[i].enabled = isVisible;
            }
        }

        private void FixedUpdate()
        {
            // Items that have fallen below y = -2 are deleted on the next physics step.
            if (TransCached.position.y < -2f)
            {
                Singleton<ItemManager>.singleton.DeleteItem(Item);
            }

            if (m_coinItemAI != null)
                m_coinItemAI.Update();
        }


        public Vector2 GetDirection() 
        {
            return m_vec2Direction;
        }

        public Vector2 GetModelDirection()
        {
            return m_vec2ModelShowDir;
        }
        public void SetDirection(Vector2 direction)
        {
            m_vec2Direction = direction;
        }

        private void UpdateDirection()
        {
            // The lerp factor is deltaTime * PI * turn duration, so with deltaTime 0.02 and a turn
            // value of 1 the heading moves about 6% toward the target each call. Renormalizing is
            // needed because a lerp between two unit vectors comes out shorter than one.
            m_vec2ModelShowDir = Vector2.Lerp(m_vec2ModelShowDir.normalized, m_vec2Direction.normalized, Time.deltaTime * (float)Math.PI * Singleton<ConfigManager>.singleton.GetTurnDuration()).normalized;

            Vector2 modelDir = m_vec2ModelShowDir;
            // The 2D direction maps to world X and Z, so the model turns only about the vertical
            // axis.
            TransCached.LookAt(TransCached.position + new Vector3(modelDir.x, 0, modelDir.y));
        }


        public void UpdatePositionAndDir() 
        {

            if (m_rigidBody != null)
                m_rigidBody.velocity = new Vector3(0, m_rigidBody.velocity.y, 0);

            UpdateDirection();

            float offset = 100.0f;

            Vector3 pos = TransCached.position;

            // The configured speed is divided by 100. With speed 200 and deltaTime 0.02, each call
            // moves 0.04 units along the unit-length model direction.
            Vector2 dirSc = m_vec2ModelShowDir * Time.deltaTime * (m_fMoveCoinSpeed / offset);
            pos.x += dirSc.x;
            pos.z += dirSc.y;

           TransCached.position = pos;
        }

        public bool IsDangerArea() 
        {

            RaycastHit hit;

            // The ray starts one unit up and two local-forward units ahead, with that offset
            // scaled by the transform. It then looks straight down up to 100 units for what lies
            // ahead of the item.
            if (Physics.Raycast(TransCached.position + TransCached.TransformVector(Vector3.forward) * 2 + Vector3.up, -Vector3.up, out hit, 100f))
            {
                if (hit.collider.gameObject.layer == LayerMask.NameToLayer("DangerArea"))
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        void OnCollisionEnter(Collision collisionInfo)
        {

            // A moving coin that touches a Block or Jinbi layer only picks a new random direction
            // and is not offered to a player.
            if (Item.TypeId == CommonDefine.MOVECOIN_ITEM_ID)
            {
                if (collisionInfo.transform.gameObject.layer == LayerMask.NameToLayer("Block") ||
                    collisionInfo.transform.gameObject.layer == LayerMask.NameToLayer("Jinbi"))
                {
                    m_coinItemAI.SetRandomDir();
                    return;
                }
            }

            PlayerBehaviour player = collisionInfo.gameObject.GetComponent<PlayerBehaviour>();
            if (null == player)
                return;

            // Any other contact counts only when the other object carries a PlayerBehaviour.
            Singleton<ItemManager>.singleton.ProcessPlayerItem(Item, player.PlayerBase);
        }

        /// <summary>
        /// Mirrors OnCollisionEnter for trigger colliders, with the same bounce and pickup rules.
        /// </summary>
        void OnTriggerEnter(Collider collisionInfo)
        {
            if (Item.TypeId == CommonDefine.MOVECOIN_ITEM_ID)
            {
                if (collisionInfo.transform.gameObject.layer == LayerMask.NameToLayer("Block") || 
                    collisionInfo.transform.gameObject.layer == LayerMask.NameToLayer("Jinbi"))
                {
                    m_coinItemAI.SetRandomDir();
                    return;
                }
            }

            PlayerBehaviour player = collisionInfo.gameObject.GetComponent<PlayerBehaviour>();
            if (null == player)
                return;

            Singleton<ItemManager>.singleton.ProcessPlayerItem(Item, player.PlayerBase);        
        }

        public bool CheckDisapearPosition()
        {

            // An inactive object is already back in the cache, so it is reported as gone.
            if (!GameObjectCached.activeSelf) 
            {

                return true;
            }


            RaycastHit hit;

            // The ray is cast from 10 units above the item, down 100 units. An item resting over a
            // DangerArea surface is deleted, and the call returns true.
            if (Physics.Raycast(TransCached.position + new Vector3(0, 10, 0), -Vector3.up, out hit, 100f))
            {
                if (hit.collider.gameObject.layer == LayerMask.NameToLayer("DangerArea"))
                {
                    Singleton<ItemManager>.singleton.DeleteItem(Item);
                    return true;
                }
            }

            return false;
        }


        #region Coin
        public void SetGameObjectDisapear(PlayerBase player)
        {
            // Stopping earlier coroutines keeps a second pickup from running two flights at once.
            StopAllCoroutines();

            if (gameObject.activeSelf)
            {
                // The collider stays off during the flight so that no further pickup fires, and
                // ResetItemObject turns it back on before caching.
                EnableCollider(false);
                StartCoroutine(ResetItemObject(player));
            }




        }


        IEnumerator ResetItemObject(PlayerBase player)
        {
            Transform ts = gameObject.transform;

            float segmentNum = Singleton<ConfigManager>.singleton.GetDropGoldSpeed();

            float dropHigh = Singleton<ConfigManager>.singleton.GetDropGoldHigh();


            Vector3 startPosition = m_transformCached.position;
            int step = 0;

            if(Item.TypeId == CommonDefine.COIN_ITEM_ID  && player.IsRole)
            {
                Singleton<AudioManager>.singleton.Play("candy1");
            }
            else if(Item.TypeId == CommonDefine.DROP_COIN_ID && player.IsRole)
            {
                Singleton<AudioManager>.singleton.Play("candy2");
            }

            if (IsBezierChangeType())
            {
                // The shadow child is hidden during the arc and restored afterwards.
                Transform shadow = transform.FindChild("Shadow");
                if (shadow != null)
                {
                    shadow.gameObject.SetActive(false);
                }

                while (true)
                {
                    // With segmentNum 10, step 5 gives t = 0.5, the curve's midpoint. The control
                    // point is the midpoint between item and player raised by dropHigh, which
                    // makes an arc.
                    float t = step / segmentNum;
                    transform.position = BezierUtil.CalculateQuadraticBezierPoint(t, startPosition, (startPosition + player.Pos) / 2f + new Vector3(0, dropHigh, 0), player.Pos);
                    step = step + 1;

                    // The loop ends only when the item is within 0.1 of the player's RealPos3D,
                    // while the curve ends at player.Pos.
                    if (Vector3.Distance(player.RealPos3D, m_transformCached.position) < 0.1f)
                        break;

                    yield return new WaitForEndOfFrame();
                }


                if (shadow != null)
                    shadow.gameObject.SetActive(true);


            }
            else 
            {
                PlayAnim("SKILL02");
                while (Vector3.Distance(player.RealPos3D, m_transformCached.position) >= 0.1f) 
                {
                    Vector3 playerPos = player.RealPos3D;
                    Vector3 itemPos = m_transformCached.position;

                    // Each frame closes one fifth of the remaining gap, so a 1-unit gap becomes
                    // 0.8 and then 0.64. This pulls the item in quickly at first and then slows it
                    // down.
                    m_transformCached.position += (playerPos - itemPos) / 5.0f;
                    yield return new WaitForEndOfFrame();
                }



                yield return new WaitForSeconds(0.5f);
            
            }

             
            // The item is restored before it is cached: the collider is enabled, the scale reset,
            // and the parent deactivated. ItemManager can then reuse it for the same TypeId.
            EnableCollider(true);
            ts.localScale = Vector3.one;
            GameObjectCached.SetActive(false);
            Singleton<ItemManager>.singleton.AddToCacheItem(Item.TypeId, this);

        }

        #endregion


        public bool IsBezierChangeType()
        {
            // With no Item, the arc path is used, and only STOPMOVE items take the straight pull
            // instead.
            if (Item == null)
            {
                return true;
            }

            if (this.Item.TypeId == CommonDefine.STOPMOVE_ITEM_ID)
            {
                return false;
            }

            return true;
        }


        public void PlayAnim(string animName, bool bLoop = false, float speed = 1.0f)
        {

            // Animations play only for STOPMOVE items. A name with no matching state does nothing,
            // and the speed is set on that state before it plays.
            if (this.Item.TypeId != CommonDefine.STOPMOVE_ITEM_ID)
            {
                return;
            }

            //播放特效动画
            if (null == m_anim)
            {
                return;
            }

            try
            {

                AnimationState clip = m_anim[animName];

                if (clip != null)
                {
                    clip.speed = speed;
                    m_anim.Play(animName);
                    Debug.Log("播放");
                }
                return;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void Awake()
        {
            // This requires a parent. Activation and the renderer list then cover the whole parent
            // hierarchy, not just this object.
            m_gameObjectCached = transform.parent.gameObject;
            m_transformCached = transform;
            m_renderers = GameObjectCached.GetComponentsInChildren<Renderer>(true);

            m_anim = GetComponentInChildren<Animation>();


            m_fMoveCoinSpeed = Singleton<ConfigManager>.singleton.GetMoveCoinSpeed();

            m_rigidBody = m_transformCached.GetComponent<Rigidbody>();

            m_boxCollider = m_transformCached.GetComponentInChildren<BoxCollider>();

            // The AI receives this behaviour and is stepped from FixedUpdate.
            m_coinItemAI = new ItemAI(this);
        }
    }
}
