/*
 * Each physics step, moves a pet model toward a point 2 units behind its target, against the
 * target's facing direction, and turns it to look at the target. On Awake it starts the "run"
 * animation.
 */
using UnityEngine;

namespace Client.Pet
{
    class PetBehaviour : MonoBehaviour 
    {
        public Pet Pet { get; set; }

        public Transform CacheTransform
        {
            get { return cachedTransform; }
        }

        void Awake()
        {
            cachedTransform = base.transform;
            // Takes the first Animation found on this object or its children; PlayAnim uses it
            // right away.
            anim = cachedTransform.GetComponentInChildren<Animation>();
            PlayAnim();
        }

        void FixedUpdate()
        {
            // Nothing moves until a Pet with a Target is attached.
            if (Pet == null || Pet.Target == null) return;
            targetDirection = Pet.Target.GetFaceDirection();
            targetDirectionVec3.x = targetDirection.x;
            targetDirectionVec3.y = 0f;
            targetDirectionVec3.z = targetDirection.y;
            targetPosition = Pet.Target.GetCurrentLocation() - 2f * targetDirectionVec3;

            float distance = (targetPosition - cachedTransform.position).magnitude;

            // Lerp clamps its factor to 1, so at 20 or more units away the pet jumps to the point;
            // at 10 units it moves halfway (0.05 × 10 = 0.5).
            cachedTransform.position = Vector3.Lerp(cachedTransform.position, targetPosition, 0.05f * distance);

            cachedTransform.LookAt(Pet.Target.GetCurrentLocation());
        }

        private Vector3 targetPosition = Vector3.zero;
        private Vector3 targetDirectionVec3 = Vector3.zero;
        private Vector2 targetDirection = Vector2.zero;
        private Transform cachedTransform = null;
        private Animation anim = null;

        private void PlayAnim()
        {
            anim.Play("run");
        }
    }
}
