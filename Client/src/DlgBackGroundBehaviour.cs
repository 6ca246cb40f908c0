/*
 * Caches the background's cloud list and four child transforms on Init, and rescales the
 * background by a given factor in SetSize. SetSize reads the transforms that Init cached, so Init
 * must run first. transform.Find yields null for a missing child.
 */
using UnityEngine;

using UILib.Export;
using Utility.Export;
using LitJson;

using Client.UI;
using Client.UI.UICommon;

public class DlgBackGroundBehaviour : DlgBehaviourBase
{
    public override void Init()
    {
        base.Init ();
        m_List_Cloud = GetUIObject("List_Cloud") as IXUIList;
        if (null == m_List_Cloud)
        {
            UnityEngine.Debug.Log("List_Cloud is null!");
            m_List_Cloud = WidgetFactory.CreateWidget<IXUIList>();
        }
        m_transformYunCached = transform.Find("Yuns");
        m_transformSpriteCached = transform.Find("Sprite");
        m_transformListCloudCached = transform.Find("List_Cloud");
        m_transformMaskRedCached = transform.Find("maskRed");
    }

    private Transform m_transformYunCached;
    private Transform m_transformSpriteCached;
    private Transform m_transformListCloudCached;
    private Transform m_transformMaskRedCached;

    public Transform transformYunCached
    {
        get
        {
            return m_transformYunCached;
        }
    }

    public IXUIList m_List_Cloud = null;
    /// <summary>
    /// This sprite is never assigned, so IsRed depends on it being set
    /// first.
    /// </summary>
    private IXUISprite m_xuiSprite_GameZoneRed = null;

    public void ChangeColor(bool visible)
    {
       
    }

    public bool IsRed()
    {
        return m_xuiSprite_GameZoneRed.IsVisible();
    }

    public void SetSize(float size)
    {
        // Scaling multiplies the current scale, so repeated calls compound: two calls with 1.5
        // leave a scale of 2.25.
        m_transformSpriteCached.localScale *= size;
        m_transformListCloudCached.localScale *= size;

        // Only enlargement moves the clouds. Size 1.5 gives distance 0.5, which shifts Yuns down
        // by half of ScreenHaflLengthCriterion; size 0.8 clamps to 0 and leaves the position
        // alone.
        float distance = Mathf.Max((size - 1.0f), 0.0f);
        float backDistance = distance * DlgBackGround.singleton.ScreenHaflLengthCriterion;
        
        transformYunCached.localPosition -= new Vector3(0, backDistance, 0);
    }
}
