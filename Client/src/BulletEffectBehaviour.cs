/*
 * Turns its game object off once m_fLifeTime seconds have passed since it was last enabled;
 * enabling it again restarts that timer. It also caches its Transform and GameObject in Awake and
 * keeps a direction that is always stored normalized.
 */
using UnityEngine;

using Utility.Export;
using Common;

public class BulletEffectBehaviour : MonoBehaviour
{
    private Transform m_transformCached;
    private GameObject m_gameObjectCached;

    public Transform TransformCached { get { return this.m_transformCached; } }
    public GameObject GameObjectCached { get { return this.m_gameObjectCached; } }

    public float m_fLifeTime = 0.2f;
    public float m_fDistance = 10000;

    private Vector3 m_vec3Direction = Vector3.up;
    public Vector3 Direction 
    { 
        get { return this.m_vec3Direction; } 
        // A zero vector stays zero after normalizing.
        set { this.m_vec3Direction = value.normalized; }
    }

    private float m_fSpawnTime = 0.0f;

    void Awake()
    {
        this.m_transformCached = this.transform;
        this.m_gameObjectCached = this.gameObject;
    }

    void OnEnable()
    {
        // Reset on every enable, so a reused object gets a full lifetime again.
        this.m_fSpawnTime = Time.time;
    }

    void Update()
    {
        if (Time.time - this.m_fSpawnTime >= this.m_fLifeTime)
        {
            this.gameObject.SetActive(false);
        }
    }
}
