/*
 * Unity component that drives a character's model. Awake caches the child animation, shadow
 * renderer, collider and rigidbody, then calls the virtual Init hook for subclasses. The remaining
 * methods move the character forward or play a named animation clip. Player links the component to
 * its PlayerBase, which PlayerActionStateBase.Init reads.
 */
using Common;
using UnityEngine;
using Client.Scene;

namespace Client.Player
{
    public class CharacterBehaviour :  MonoBehaviour
    {
        private Rigidbody m_rigidBody;
        private BoxCollider m_collider;
        private Animation m_animation;
        private MeshRenderer m_shadowRender = null;

        private float m_currentSpeed;// 角色当前运动速度

        private Transform m_transform;
        PlayerStateMachine m_stateMachine = null;

        private PlayerBase m_player;
        public PlayerBase Player
        {
            set { m_player = value; }
            get { return m_player; }
        }

        void Awake()
        {
            this.m_transform = transform;
            // Requires a child named Model with an Animation and a child named Shadow with a
            // MeshRenderer. If either is missing, Awake throws before Init runs.
            m_animation = transform.Find("Model").GetComponent<Animation>();
            m_shadowRender = transform.Find("Shadow").GetComponent<MeshRenderer>();
            this.m_collider = transform.GetComponent<BoxCollider>();
            this.m_rigidBody = transform.GetComponent<Rigidbody>();
             Init();
        }

        protected virtual void Init() { 
        }

        public void MoveForward()
        {
            // Scaled by deltaTime so the distance per second equals m_currentSpeed, along the
            // local forward axis.
            this.m_transform.Translate(Vector3.forward * Time.deltaTime * this.m_currentSpeed);
        }

        public void Run()
        {
            m_animation.Play("MOVE02");
        }

        public void QuickMove()
        {
            m_animation.Play("MOVE01");
        }

        public void SlowMove()
        {
            m_animation.Play("MOVE03");
        }

        public void Hitted()
        {
            m_animation.Play("HIT");
        }

        public void Attack()
        {
            m_animation.Play("SKILL01");
        }

        public void StandUp()
        {
            m_animation.Play("SKILL02");
        }

        public void Death()
        {
            m_animation.Play("DEATH");
        }

        public void Idle()
        {
            m_animation.Play("IDLE01");
        }

        void OnCollisionEnter(Collision collision)
        {
        }
    }
}
