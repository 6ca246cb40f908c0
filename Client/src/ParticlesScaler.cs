/*
 * Rescales start size and start speed of every ParticleSystem in this object and its children.
 * Awake snapshots the start values once. Update then writes snapshot times Scale whenever Scale
 * differs from the last applied value, so repeated changes never compound. For example, a start
 * size of 2 becomes 3 at Scale 1.5 and then 1 at Scale 0.5. With FollowLocalScale set, Scale is
 * taken from TargetTF's x local scale each frame. Because of ExecuteInEditMode, this also runs in
 * the editor.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class ParticlesScaler : MonoBehaviour
{
    private List<PItem> PItemList = null;
    public Transform TargetTF;
    public bool FollowLocalScale = false;
    public float Scale = 1.0f;
    /// <summary>
    /// This starts at 1, so while Scale stays 1, Update writes nothing.
    /// </summary>
    private float oldScale = 1.0f;

    public class PItem
    {
        public ParticleSystem ps;
        public float oldstartSize;
        public float oldstartSpeed;
        public float oldstartRotation;
    }

    private void Awake()
    {
        ParticleSystem[] pss = GetComponentsInChildren<ParticleSystem>();

        // With no particle systems found, PItemList stays null and Update skips all scaling.
        if (pss != null && pss.Length != 0)
        {
            PItemList = new List<PItem>();
            for (int i = 0; i < pss.Length; i++)
            {
                PItem item = new PItem();
                item.ps = pss[i];
                item.oldstartSize = pss[i].startSize;
                item.oldstartSpeed = pss[i].startSpeed;	
				item.oldstartRotation = pss[i].startRotation;

                PItemList.Add(item);
            }
        }
    }

	void Update()
    {
        if (FollowLocalScale)
        {
            // Only the x axis is read. TargetTF must be assigned whenever FollowLocalScale is
            // true.
            Scale = TargetTF.localScale.x;
        }

        if (PItemList != null && Scale != oldScale)
        {
            for (int i = 0; i < PItemList.Count; i++ )
            {
                PItem pii = PItemList[i];
                pii.ps.startSize = pii.oldstartSize * Scale;
                pii.ps.startSpeed = pii.oldstartSpeed * Scale;
				// Rotation does not depend on size, so it keeps its start value.
				pii.ps.startRotation = pii.oldstartRotation;
            }
            oldScale = Scale;
        }
    }
}
