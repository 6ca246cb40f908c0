/*
 * Draws a drifting cloud backdrop on layer 1. Init creates 20 list items, wraps each in a
 * CloudItem whose random type from 1 to 5 picks its sprite, and scatters them at random positions
 * within plus or minus ScreenHalfLength on both axes. Every frame Update moves each cloud left at
 * a speed set by its type and wraps it to the right edge once it passes the left edge.
 * ScreenHalfLength scales a fixed 1500 by the configured screen ratio, so Init and Update use the
 * same bounds.
 */
using UnityEngine;
using Common;
using Client.UI.UICommon;
using System;
using Client.Data;
using Utility;
using Client.GameMain;
using Config;
using System.Collections.Generic;

namespace Client.UI
{
    public class DlgBackGround : UICommon.DlgBase<DlgBackGround, DlgBackGroundBehaviour>
    {
        #region properties
        //Standard half length of the screen
        public int ScreenHaflLengthCriterion
        {
            get
            {
                return 1500;
            }
        }

        //Half screen length after processing unified
        public float ScreenHalfLength
        {
            get
            {
                // Example: a ScreenRatio of 0.8 gives 1200, so clouds are placed and wrapped
                // within -1200..1200.
                return ScreenHaflLengthCriterion * ConfigManager.singleton.MyConfigData.ScreenRatio;
            }
        }

        public override string fileName
        {
            get { return "DlgBackGround"; }
        }

        public override int layer
        {
            get
            {
                return 1;
            }
        }
        #endregion

        #region interface
        public override void Init()
        {
            for (int i = 0; i < 20; i++)
            {
                IXUIListItem item = uiBehaviour.m_List_Cloud.AddListItem();
                CloudItem cloudItem = new CloudItem(item);
                //生成5种不同类型的云朵
                cloudItem.Type = UnityEngine.Random.Range(1, 6);
                m_listCloud.Add(cloudItem);

                // The float overload includes both bounds; the singleton's ScreenHalfLength is the
                // same value this instance computes.
                float x = UnityEngine.Random.Range(-DlgBackGround.singleton.ScreenHalfLength, DlgBackGround.singleton.ScreenHalfLength);
                float y = UnityEngine.Random.Range(-DlgBackGround.singleton.ScreenHalfLength, DlgBackGround.singleton.ScreenHalfLength);
                item.CachedTransform.localPosition = new Vector3(x, y, 0);
            }

            uiBehaviour.SetSize(ConfigManager.singleton.MyConfigData.ScreenRatio);
        }

        public void SetSize(int size)
        {
        }

        public override void Reset()
        {
        }

        public override void RegisterEvent()
        {
        }

        public override void Update()
        {
            base.Update();

            for (int i = 0; i < m_listCloud.Count; i++)
            {
                CloudItem cloudItem = m_listCloud[i];
                // Speed in units per second is 5 * Type + 10, so type 1 moves 15 and type 5 moves
                // 35; multiplying by deltaTime keeps it frame-rate independent, e.g. type 3 over a
                // 0.02 s frame moves 0.5.
                float moveLength = (5 * cloudItem.Type + 10) * Time.deltaTime ;

                Vector3 position = cloudItem.ListItem.CachedTransform.localPosition;
                position.x -= moveLength;
                //设置云朵
                if (position.x < -ScreenHalfLength)
                {
                    position.x = ScreenHalfLength;
                }
                cloudItem.ListItem.CachedTransform.localPosition = position;
            }
        }
        #endregion
        private List<CloudItem> m_listCloud = new List<CloudItem>();
        /// <summary>
        /// 基于ListItem的CloudItem
        /// </summary>
        class CloudItem
        {
            public CloudItem(IXUIListItem uiListItem)
            {
                m_uiListItem = uiListItem;
            }
            /// <summary>
            /// Only the setter has side effects: it swaps the sprite to "cloud{Type}" and then
            /// resizes it; when no list item is wrapped it just stores the value.
            /// </summary>
            public int Type
            {
                get { return m_nType; }
                set
                {
                    m_nType = value;
                    if (m_uiListItem != null)
                    {
                        string strSprite = string.Format("cloud{0}", m_nType);
                        m_uiListItem.SetSprite("Sprite_Cloud", strSprite);
                        IXUISprite sprite = m_uiListItem.GetUIObject("Sprite_Cloud") as IXUISprite;
                        if (sprite != null)
                        {
                            // The sprite transform's x and y scale are set to the sprite's outer
                            // width and height after the new sprite is assigned.
                            sprite.CachedTransform.localScale = new Vector3(sprite.outer.width, sprite.outer.height, 1);
                        }
                    }
                }
            }
            public IXUIListItem ListItem
            {
                get { return m_uiListItem; }
            }
            private IXUIListItem m_uiListItem = null;
            private int m_nType = 0;
        }
    }
}
