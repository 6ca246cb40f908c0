/*
 * Eases the object's transform each LateUpdate toward a point offset from target by height and
 * distance, and its pitch toward angle. posCamera carries the eased position from frame to frame.
 * Reset snaps to the same offset around the world origin, and IsUpdatePosition pauses following.
 */
using UnityEngine;

namespace Effect
{
    /// <summary>
    /// 相机跟随人物
    /// </summary>
    public class CameraFollow : MonoBehaviour
    {
        #region 变量
        /// <summary>
        /// 摄像机需要跟踪物体的坐标Transform
        /// </summary>
        public Transform target;
        /// <summary>
        /// 摄像机相对于目标的坐标变量
        /// </summary> 
        public float angle = 35f;
        /// <summary>
        /// Added to the target's z, so -10 puts the camera 10 units toward negative z; height is
        /// added to its y.
        /// </summary>
        public float distance = -10;
        public float height = 10;
        /// <summary>
        /// 摄像机跟踪延迟[0.0,1.0]
        /// 建议为0.1f 到0.3f 数值
        /// </summary>
        public float catchTime = 0.2f;

        /// <summary>
        /// 摄跟随相对应目标的坐标系偏移Transform变量
        /// </summary>
        Vector3 posCamera;
        /// <summary>
        /// 摄转动局部变量
        /// </summary>
        Vector3 angleCam;

        private bool m_bIsUpdatePosition = true;
        public bool IsUpdatePosition
        {
            get
            {
                return m_bIsUpdatePosition;
            }
            set
            {
                m_bIsUpdatePosition = value;
            }
        }
        /// <summary>
        /// Set in Start, so it is null until the first CameraFollow has started, and it holds
        /// whichever one started last.
        /// </summary>
        public static CameraFollow instance;

        void Start() { instance = this; }
        #endregion

        #region 摄影光演代码
        /// <summary>
        /// 设定摄像机的位置
        /// </summary>
        void LateUpdate()
        {
            if(target != null)
            {
                if (!m_bIsUpdatePosition)
                {
                    return;
                }
                // Mathf.Lerp clamps its fraction to 1. With deltaTime 0.02 and catchTime 0.2, the
                // camera covers 10% of the remaining gap this frame; once deltaTime reaches
                // catchTime, it jumps straight to the offset point.
                posCamera.x = Mathf.Lerp(posCamera.x, target.position.x, Time.deltaTime / catchTime);
                posCamera.y = Mathf.Lerp(posCamera.y, target.position.y + height, Time.deltaTime / catchTime);
                posCamera.z = Mathf.Lerp(posCamera.z, target.position.z + distance, Time.deltaTime / catchTime);
                transform.position = posCamera;

                angleCam.x = angle;
                angleCam.y = Mathf.Lerp(angleCam.y, 0, 1 * Time.deltaTime);
                // The current roll is copied back, so the blend below only moves pitch toward
                // angle and yaw toward zero.
                angleCam.z = transform.eulerAngles.z;

                transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, angleCam, 1 * Time.deltaTime);
            }
        }
        #endregion

        /// <summary>
        /// 恢复默认的位置
        /// </summary>
        public void Reset()
        {
            // Uses the world origin, not target, as the base point; x is set to 0 directly, and
            // yaw and roll are kept from the current rotation.
            Vector3 pos = Vector3.zero;
            posCamera.x = 0;
            posCamera.y = pos.y + height;
            posCamera.z = pos.z + distance;
            transform.position = posCamera;

            angleCam.x = angle;
            angleCam.y = transform.eulerAngles.y;
            angleCam.z = transform.eulerAngles.z;
            transform.eulerAngles = angleCam;
        }
        public void SetTarget(Transform target)
        {
            if (this.target != target)
            {
                this.target = target;
            }
        }
    }
}
