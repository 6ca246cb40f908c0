/*
 * Wraps Camera.main for gameplay code. It caches the camera's transform, attaches a shake
 * component, moves the camera, sets its orthographic size, and forwards the follow target, follow
 * toggle and view distance or height to the camera's CameraFollow. Shake stays null until Init
 * runs. UpdatePosition caches the transform lazily if Init has not done so.
 */
using Common;
using Effect;
using UnityEngine;

namespace Client.GameMain
{
    /// <summary>
    /// 负责控制摄像机
    /// </summary>
    public class CameraManager : Singleton<CameraManager>
    {
        private CameraShake m_shake;
        public CameraShake Shake { get { return m_shake; } }

        private Transform m_tranMainCamera = null;

        #region 接口
        public CameraManager()
        {

        }

        public void Init()
        {
            if (null == m_tranMainCamera)
            {
                m_tranMainCamera = Camera.main.transform;
            }

            // Each call adds a new CameraShake component and points m_shake at the newest one.
            m_shake = m_tranMainCamera.gameObject.AddComponent<CameraShake>();
        }


        /// <summary>
        /// 更新摄像机位置
        /// </summary>
        public void UpdatePosition(Vector2 pos)
        {
            if (null == m_tranMainCamera)
            {
                m_tranMainCamera = Camera.main.transform;
            }

            // Only x and y come from pos. The local z is forced to 0.
            m_tranMainCamera.localPosition = new Vector3(pos.x, pos.y, 0);
        }

        /// <summary>
        /// 设置摄像机尺寸
        /// </summary>
        public void SetSize(int size)
        {
            // Applies to whichever camera is Camera.main now, not the cached transform.
            Camera.main.orthographicSize = size;
        }

        /// <summary>
        /// 设置摄像机的目标
        /// </summary>
        public void SetTarget(Transform target)
        {
            // Does nothing when the main camera has no CameraFollow.
            CameraFollow cameraFollow = Camera.main.GetComponent<CameraFollow>();
            if (cameraFollow != null)
            {
                cameraFollow.SetTarget(target);
            }
        }

        /// <summary>
        /// 摄像机是否需要更新位置
        /// </summary>
        public void SetUpdatePosition(bool isUpdatePosition)
        {
            CameraFollow cameraFollow = Camera.main.GetComponent<CameraFollow>();
            if (cameraFollow != null)
            {
                cameraFollow.IsUpdatePosition = isUpdatePosition;
            }
        }

        /// <summary>
        /// 设置摄像机视野范围
        /// </summary>
        public void SetVisionFiled(float distance, float height)
        {
            // Uses the static CameraFollow instance instead of looking it up on Camera.main, and
            // does not check it for null.
            CameraFollow.instance.distance = distance;
            CameraFollow.instance.height = height;
        }
        #endregion
    }
}
