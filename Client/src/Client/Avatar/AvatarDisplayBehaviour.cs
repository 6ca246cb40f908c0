/*
 * Renders one avatar model into an off-screen texture for display in the UI. The first read of
 * Instance instantiates the display prefab. That prefab's Awake registers itself as the instance
 * and points its camera at a new render texture. LoadAvatar then swaps the model parented under
 * this object, and AvatarTexture exposes the texture to callers.
 */
using UnityEngine;
using Client;
using Utility.Export;

namespace Client.Avatar
{
    class AvatarDisplayBehaviour : MonoBehaviour
    {
        static AvatarDisplayBehaviour instance = null;

        IXLog m_log = XLog.GetLog<AvatarDisplayBehaviour>();

        public static AvatarDisplayBehaviour Instance
        {
            get
            {
                // Only Awake sets instance. Instantiating an active prefab runs Awake immediately,
                // so the value is ready when the getter returns. If the prefab is missing or lacks
                // this component, null is returned.
                if (instance == null)
                {
                    string prefabPath = "UI/DlgAvatarSelect/AvatarDisplay";

                    GameObject prefab = Resources.Load(prefabPath) as GameObject;

                    if (null != prefab)
                    {
                        GameObject go = GameObject.Instantiate(prefab);
                        go.name = "AvatarDisplay";
                    }
                    else
                    {
                        Debug.LogError(string.Format("null == obj:{0}", prefabPath));
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Read once in Awake; changing these afterwards does not resize the texture already
        /// created.
        /// </summary>
        public int renderTextureWidth = 512;
        public int renderTextureHeight = 512;

        public Camera renderCamera = null;

        Transform avatarTrans = null;

        Transform cachedTrans = null;
        RenderTexture avatarRender = null;

        public RenderTexture AvatarTexture
        {
            get { return avatarRender; }
        }

        void Awake()
        {
            instance = this;
            cachedTrans = this.transform;
            // 16 is the depth buffer bit count. renderCamera must be assigned on the prefab before
            // Awake runs, or the next line throws.
            avatarRender = new RenderTexture(renderTextureWidth, renderTextureHeight, 16, RenderTextureFormat.ARGB32);
            renderCamera.targetTexture = avatarRender;
        }

        public void LoadAvatar(string strModelFile)
        {
            if(avatarTrans != null)
            {
                // Unity defers Destroy to the end of the frame, so the old and new models can
                // exist together briefly.
                GameObject.Destroy(avatarTrans.gameObject);
            }

            GameObject prefab = Resources.Load(strModelFile) as GameObject;
            if (null != prefab)
            {
                OnLoadModelFinished(prefab);
            }
            else
            {
                m_log.Error(string.Format("null == obj:{0}", strModelFile));
            }
        }

        void OnLoadModelFinished(GameObject obj)
        {
            if (null == obj)
            {
                return;
            }
            GameObject go = GameObject.Instantiate(obj);
            avatarTrans = go.transform;

            // Parenting under this object and zeroing local position, rotation and scale place the
            // model at this object's origin with no rotation and unit scale.
            avatarTrans.parent = cachedTrans;
            avatarTrans.localPosition = Vector3.zero;
            avatarTrans.localScale = Vector3.one;
            avatarTrans.localEulerAngles = Vector3.zero;
        }
    }
}
