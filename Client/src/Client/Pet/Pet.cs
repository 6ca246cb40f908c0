/*
 * A pet that follows an IFollowTarget. Construction loads its model through PetManager and links
 * the PetBehaviour back to this Pet, and PetBehaviour reads Target on each physics step to move
 * the model. Pet is itself an IFollowTarget, exposing its model's position and facing.
 */
using UnityEngine;
using Client.Player;

using Game;

namespace Client.Pet
{
    public class Pet : IFollowTarget
    {
        uint uid = 0;

        int typeID = 0;

        PetBehaviour petBehaviour = null;

        IFollowTarget followTarget = null;

        PlayerBase target = null;

        public IFollowTarget Target
        {
            set
            {
                followTarget = value;
            }
            get
            {
                return followTarget;
            }
        }

        public Pet(uint id, int typeID)
        {
            uid = id;
            this.typeID = typeID;
            petBehaviour = PetManager.singleton.LoadPet(typeID);
            petBehaviour.Pet = this;
        }

        public void ChangeTarget(PlayerBase player)
        {
            // Follows whatever the player returns as its real follow target, which need not be the
            // player itself, then registers itself with the player.
            ChangeFollowTarget(player.GetRealFollowTarget());
            player.AddFollowPet(this);
        }

        void ChangeFollowTarget(IFollowTarget target)
        {
            followTarget = target;
        }

        public void SetPosition(Vector3 pos)
        {
            petBehaviour.CacheTransform.position = pos;
        }

        public void Update()
        {

        }


        public Vector2 GetFaceDirection()
        {
            Vector3 v3 = followTarget.GetCurrentLocation() - GetCurrentLocation();

            // Height is dropped and the direction is normalized on the XZ plane; when the pet and
            // its target share a spot the result is zero.
            return new Vector2(v3.x, v3.z).normalized;
        }

        public Vector3 GetCurrentLocation()
        {
            return petBehaviour.CacheTransform.position;
        }
    }
}
