using UnityEngine;

namespace Effect
{
    public class CameraShake : MonoBehaviour
    {
        public float shake_decay_debug = 0.003f;
        public float shake_intensity_debug = .05f;
        private float shake_decay = 0.003f;
        private float shake_intensity = .05f;
        private bool isShake = false;

        private Vector3 originPosition;
        private Quaternion originRotation;

        /// <summary>
        /// The offsets are taken from the position and rotation saved by DoShake, so any other
        /// motion of the object is overridden while shaking. When intensity drops to 0 or below,
        /// the saved pose is put back and the shake ends.
        /// </summary>
        void Update()
        {
            if (isShake)
            {
                if (shake_intensity > 0)
                {
                    transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
                    // Quaternion components are jittered directly without normalising, so the
                    // result is only an approximate rotation.
                    transform.rotation = new Quaternion(
                    originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
                    originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
                    originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
                    originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
                    // The decay is per frame, not per second. For example, with 0.05 and 0.003 the
                    // shake lasts about 17 frames.
                    shake_intensity -= shake_decay;
                }
                else
                {
                    transform.position = originPosition;
                    transform.rotation = originRotation;
                    isShake = false;
                }
            }
        }

        /// <summary>
        /// The debug fields are copied in on each call, so Inspector edits apply from the next
        /// shake. Calling again mid-shake takes the already shaken pose as the new origin.
        /// </summary>
        public void DoShake()
        {
            isShake = true;
            originPosition = transform.position;
            originRotation = transform.rotation;

            shake_decay = shake_decay_debug;
            shake_intensity = shake_intensity_debug;
        }
    }
}
