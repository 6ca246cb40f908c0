using System.Collections;
using UnityEngine;

namespace Client.Item
{
    /// <summary>
    /// 掉落金币的抛出: after a delay the hidden coin shows and flies from where it was dropped to
    /// its place on the ground.
    /// </summary>
    internal class ItemCastBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Flight time from the drop point to the target.
        /// </summary>
        private const float CAST_DURATION = 0.5f;

        public void PlayCast(float delay, Vector3 targetPos)
        {
            StartCoroutine(Cast(delay, targetPos));
        }

        private IEnumerator Cast(float delay, Vector3 targetPos)
        {
            yield return new WaitForSeconds(delay);

            ItemBehaviour itemBehaviour = GetComponent<ItemBehaviour>();
            itemBehaviour.SetMeshVisible(true);

            Transform trans = transform;
            Vector3 startPos = trans.position;
            float fTime = 0;
            while (fTime < CAST_DURATION)
            {
                fTime += Time.deltaTime;
                trans.position = Vector3.Lerp(startPos, targetPos, fTime / CAST_DURATION);
                yield return null;
            }
            trans.position = targetPos;
        }
    }
}
