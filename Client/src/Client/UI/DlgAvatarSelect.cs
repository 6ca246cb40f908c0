/*
 * Shows one list entry per avatar record and tracks which entry is selected. Showing the dialog
 * triggers a refresh, which creates or reuses list items, labels each with the avatar's name and
 * id, restores the selection and passes the selected item to the same handler the list calls on
 * user selection. That handler stores the chosen index in m_nIndexSelected, so the next refresh
 * selects the same position again, and looks up the avatar to build a model path.
 */
using UnityEngine;
using Common;
using Client.GameMain;
using Client.Data;
using Client.UI.UICommon;
using norleTia.Audio;
using Utility;
using Utility.Export;
using System;
using Client;
using Client.PathFinding;
using Client.Player;
using Game;

namespace Client.UI
{
    /// <summary>
    /// 头像
    /// </summary>
    public class DlgAvatarSelect : UICommon.DlgBase<DlgAvatarSelect, DlgAvatarSelectBehaviour>
    {
        #region properties

        public override string fileName
        {
            get { return "DlgAvatarSelect"; }
        }

        public override uint Type
        {
            get
            {
                return (uint)EUIDlgType.Default;
            }
        }

        #endregion
        #region interface

        public override void Init()
        {
        }

        public override void Reset()
        {
        }

        protected override void OnShow()
        {
            base.OnShow();
            Refresh();
        }

        protected override void OnRefresh()
        {
            base.OnRefresh();

            // Existing list items are reused by index and new ones are appended only when the data
            // has more entries than the list; surplus items beyond the data count are left as they
            // are.
            for (int i = 0; i < DataAvatarManager.Instance.DataList.Count; i++)
            {
                DataAvatar avatarItem = DataAvatarManager.Instance.DataList[i];
                IXUIListItem listItem = null;
                if (i < uiBehaviour.m_List_Avatars.Count)
                {
                    listItem = uiBehaviour.m_List_Avatars.GetItemByIndex(i);
                }
                else
                {
                    listItem = uiBehaviour.m_List_Avatars.AddListItem();
                }
                // The item id carries the avatar id, which OnListAvatarSelect later casts back to
                // look up the record.
                listItem.id = (uint)avatarItem.Id;
                // isUnLock is fixed to true, so the lock sprite is hidden on every item.
                bool isUnLock = true;
                listItem.SetVisible("Sprite_Lock", !isUnLock);
                listItem.SetText("Label_Level", avatarItem.Name);
            }

            // -1 means nothing has been selected since creation, so the item whose id is 1 is
            // selected; afterwards the remembered index is restored instead.
            if (m_nIndexSelected == -1)
            {
                uint selectId = 1;
                uiBehaviour.m_List_Avatars.SetSelectedItemById(selectId);
            }
            else
            {
                uiBehaviour.m_List_Avatars.SetSelectedIndex(m_nIndexSelected);
            }
            //update selected item
            int nSelectedIndex = uiBehaviour.m_List_Avatars.GetSelectedIndex();
            // The current selection goes through the same handler as a user click; if nothing is
            // selected it receives null and returns false.
            OnListAvatarSelect(uiBehaviour.m_List_Avatars.GetSelectedItem());
        }

        public override void RegisterEvent()
        {
            uiBehaviour.m_List_Avatars.RegisterListSelectEventHandler(OnListAvatarSelect);
        }
        #endregion

        #region event handler
        //选中列表项
        private bool OnListAvatarSelect(IXUIListItem uiListItem)
        {
            if (uiListItem == null)
            {
                return false;
            }
            // Saved first so the next OnRefresh can reselect this position.
            m_nIndexSelected = uiListItem.Index;

            DataAvatar avatar = DataAvatarManager.Instance.GetDataById((int)uiListItem.id);

            // Fallback path when the record has no ModelFile; otherwise the name is placed into
            // strAvatarPath, e.g. ModelFile "abc" gives "Model/Player/abc".
            string strModelFile = "Model/Player/bu";
            if (!string.IsNullOrEmpty(avatar.ModelFile))
            {
                strModelFile = string.Format(strAvatarPath, avatar.ModelFile);
            }

            return true;
        }
        #endregion
        //path
        private string strAvatarPath = "Model/Player/{0}";

        /// <summary>
        /// -1 until the first selection reaches OnListAvatarSelect.
        /// </summary>
        private int m_nIndexSelected = -1;

        private IXLog m_log = XLog.GetLog<DlgAvatarSelect>();
    }
}
