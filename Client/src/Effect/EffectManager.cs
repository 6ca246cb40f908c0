/*
 * Pools particle-effect instances per effect id and hands them out placed on a hero, beside a UI
 * transform, or unplaced. Each play or get call looks the id up in DataEffectManager and takes the
 * front instance from that id's list, or loads and instantiates the prefab when the list is empty,
 * then activates it. StopEffect deactivates and unparents the instance, bumps its stop count and
 * appends it to the list for the id given, so that id must match the one used to play. Timed stops
 * compare stop counts before and after waiting.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;
using Game;
using Client.Player;
using System;
namespace Effect
{
    class EffectManager : Singleton<EffectManager>
    {
        /// <summary>
        /// {0} is replaced by DataEffect.Name, and the result goes to Resources.Load, so it is a
        /// path inside a Resources folder with no file extension.
        /// </summary>
        private string effectPath = "Effects_new/{0}";
        private Utility.Export.IXLog m_log = XLog.GetLog<EffectManager>();

        /// <summary>
        /// Lists hold inactive, unparented instances. Taking from the front and appending on stop
        /// makes reuse first-in, first-out.
        /// </summary>
        private Dictionary<int, LinkedList<GameObject>> m_cachedEffects = new Dictionary<int, LinkedList<GameObject>>(); 
        // How often each instance has been stopped, so a timer knows whether its use has ended.
        private Dictionary<GameObject, int> m_stopCounts = new Dictionary<GameObject, int>();
        /// <summary>
        /// Returns null when the data row is missing, when the prefab cannot be loaded, or when an
        /// anchored effect's hero no longer exists. In that last case the instance goes back to the
        /// pool.
        /// </summary>
        public GameObject PlayEffect(int id, IHero targetHero, float duration = 0)
        {
            DataEffect dataEffect = DataEffectManager.Instance.GetDataById(id);
            if (dataEffect == null)
            {
                m_log.Error("dataEffect is null");
                return null;
            }
                
            GameObject effect = null;
            if (m_cachedEffects.ContainsKey(id))
            {
                var gos = m_cachedEffects[id];
                if (gos.Count > 0)
                {
                    // Unity's == treats a destroyed object as null, so a pooled instance destroyed
                    // elsewhere is removed here and then replaced by loading a new one below.
                    effect = gos.First.Value;
                    gos.RemoveFirst();
                }
            }
            if (effect == null)
            {
                var path = string.Format(effectPath, dataEffect.Name);
                // The prefab is loaded on every pool miss. The new instance belongs to no list
                // until it is stopped.
                var effectPrefab = Resources.Load(path) as GameObject;
                if (effectPrefab != null)
                {
                    effect = GameObject.Instantiate(effectPrefab);
                }
                else
                {
                    m_log.Error("Cant find effect " + path);
                }
            }
            if (effect != null)
            {
                
                if (!string.IsNullOrEmpty(dataEffect.AnchorPoint))
                {
                    // Checked before Body is used. The instance already taken or created goes back
                    // through StopEffect, which also counts it as stopped.
                    if (!targetHero.IsPlayerExist())
                    {
                        StopEffect(id, effect);
                        return null;
                    }

                    // FindChild matches a direct child's name or a slash-separated path, not a
                    // deep search. When nothing matches, the effect is neither parented nor moved
                    // and stays where it was left.
                    Transform anchorTransform = targetHero.Body.FindChild(dataEffect.AnchorPoint);
                    if (anchorTransform != null)
                    {
                        effect.transform.parent = anchorTransform;
                        effect.transform.localPosition = Vector3.zero;
                    }
                }
                else
                {
                    // Positioned once without parenting, so the effect does not follow the hero
                    // afterwards.
                    effect.transform.position = targetHero.Body.position;
                }
                // Pooled instances keep the rotation and scale of their last use, so both are
                // reset. They are local values, relative to the anchor when the effect is
                // parented.
                effect.transform.localEulerAngles = Vector3.zero;
                effect.transform.localScale = Vector3.one;

                var scaler = effect.GetComponentInChildren<ParticlesScaler>();
                scaler.Scale = (targetHero as Client.Player.PlayerBase).Scale;

                effect.SetActive(true);

                // The data row's Duration wins over the argument: Duration 2 with duration 5 stops
                // after 2 seconds. When both are 0 or less, no timer runs and the caller has to
                // call StopEffect.
                if (dataEffect.Duration > 0)
                {
                    GameBehaviour.Instance.StartCoroutine(DelayStopEffect(id, effect, dataEffect.Duration));
                }
                else if (duration > 0)
                {
                    GameBehaviour.Instance.StartCoroutine(DelayStopEffect(id, effect, duration));
                }
                
            }
            return effect;
        }


        /// <summary>
        /// The coroutine runs on GameBehaviour, so the delayed stop survives scene loads. It stops
        /// this instance only if it was not stopped (and maybe reused) in the meantime.
        /// </summary>
        private IEnumerator DelayStopEffect(int typeId, GameObject effect, float delay)
        {
            // TryGetValue leaves 0 for an instance never stopped. Example: the count is 3 when the
            // timer starts; if the effect is stopped and replayed during the wait, the count is 4
            // afterwards, and this timer leaves the new use alone.
            int stopCount;
            m_stopCounts.TryGetValue(effect, out stopCount);
            yield return new WaitForSeconds(delay);
            int nowStopCount;
            m_stopCounts.TryGetValue(effect, out nowStopCount);
            if (nowStopCount == stopCount)
                StopEffect(typeId, effect);
        }

        /// <summary>
        /// Like PlayEffect, but the instance becomes a sibling of uiBody at its world position.
        /// Rotation, scale and the particle scaler are left as they were.
        /// </summary>
        public GameObject PlayUIEffect(int id, Transform uiBody, float duration = 0)
        {
            DataEffect dataEffect = DataEffectManager.Instance.GetDataById(id);
            if (dataEffect == null)
            {
                m_log.Error("dataEffect is null");
                return null;
            }
                
            GameObject effect = null;
            if (m_cachedEffects.ContainsKey(id))
            {
                var gos = m_cachedEffects[id];
                if (gos.Count > 0)
                {
                    effect = gos.First.Value;
                    gos.RemoveFirst();
                }
            }
            if (effect == null)
            {
                var path = string.Format(effectPath, dataEffect.Name);
                var effectPrefab = Resources.Load(path) as GameObject;
                if (effectPrefab != null)
                {
                    effect = GameObject.Instantiate(effectPrefab);
                }
                else
                {
                    m_log.Error("Cant find effect " + path);
                }
            }
            if (effect != null)
            {
                effect.transform.parent = uiBody.parent;
                effect.transform.position = uiBody.position;

                effect.SetActive(true);

                if (dataEffect.Duration > 0)
                {
                    GameBehaviour.Instance.StartCoroutine(DelayStopEffect(id, effect, dataEffect.Duration));
                }
                else if (duration > 0)
                {
                    GameBehaviour.Instance.StartCoroutine(DelayStopEffect(id, effect, duration));
                }
                
            }
            return effect;
        }


        /// <summary>
        /// Same pooling and timing with no placement, so the caller positions the result. An
        /// instance from the pool has no parent because StopEffect cleared it.
        /// </summary>
        public GameObject GetEffectGameObject(int id, float duration = 0)
        {
            DataEffect dataEffect = DataEffectManager.Instance.GetDataById(id);
            if (dataEffect == null)
            {
                m_log.Error("dataEffect is null");
                return null;
            }
                
            GameObject effect = null;
            if (m_cachedEffects.ContainsKey(id))
            {
                var gos = m_cachedEffects[id];
                if (gos.Count > 0)
                {
                    effect = gos.First.Value;
                    gos.RemoveFirst();
                }
            }
            if (effect == null)
            {
                var path = string.Format(effectPath, dataEffect.Name);
                UnityEngine.GameObject effectPrefab = Resources.Load(path) as UnityEngine.GameObject;
                if (effectPrefab != null)
                {
                    effect = GameObject.Instantiate(effectPrefab);
                }
                else
                {
                    m_log.Error("Cant find effect " + path);
                }
            }
            if (effect != null)
            {
                effect.SetActive(true);

                if (dataEffect.Duration > 0)
                {
                    GameBehaviour.Instance.StartCoroutine(DelayStopEffect(id, effect, dataEffect.Duration));
                }
                else if (duration > 0)
                {
                    GameBehaviour.Instance.StartCoroutine(DelayStopEffect(id, effect, duration));
                }
                
            }
            return effect;
        }

        /// <summary>
        /// Does nothing when either argument is null. Otherwise it matches scale to the player as
        /// PlayEffect does, for an effect already in use.
        /// </summary>
        public void ResetPlayerEffectScale(GameObject effectObj, PlayerBase player)
        {
            if (null == effectObj || null == player)
                return;
            effectObj.transform.localScale = Vector3.one;
            var scaler = effectObj.GetComponentInChildren<ParticlesScaler>();
            scaler.Scale = player.Scale;
        }



        public void StopAllEffect()
        {

        }
        public void StopEffect(int typeID, GameObject effect)
        {
            try
            {
                if (effect == null)
                    return;
                int stopCount;
                m_stopCounts.TryGetValue(effect, out stopCount);
                // This bump is what tells pending DelayStopEffect timers for this instance that
                // their use has ended.
                m_stopCounts[effect] = stopCount + 1;

                effect.SetActive(false);
                // Unparenting keeps the pooled instance from being destroyed along with the hero
                // or UI object it was attached to.
                effect.transform.parent = null;
                AddToCacheEffect(typeID, effect);
            }
            catch (Exception ex)
            {
                // Errors are logged as Fatal and swallowed, so callers such as DelayStopEffect
                // carry on.
                m_log.Fatal(ex.ToString());
            }
        }
        public void AddToCacheEffect(int typeId, GameObject effect)
        {
            // The first instance pooled for an id creates that id's list.
            if (m_cachedEffects.ContainsKey(typeId))
                m_cachedEffects[typeId].AddLast(effect);
            else
            {
                LinkedList<GameObject> effects = new LinkedList<GameObject>();
                effects.AddLast(effect);
                m_cachedEffects[typeId] = effects;
            }
        }
    }
}
