/*
 * Sign dialog that hides its crown and skiller sprites when initialised; it registers no events,
 * and its Update only calls the base.
 */
using Client.Player;
using Client.UI.UICommon;
using UnityEngine;
using Config;
using Common;
using norleTia.Platform;
using Client.GameMain;

namespace Client.UI
{
    public class DlgSign
        : DlgBase<DlgSign, DlgSignBehaviour>
    {
        #region 属性
        /// <summary>
        /// 资源名，不包括路径
        /// </summary>
        public override string fileName
        {
            get { return "DlgSign"; }
        }
       

        #endregion
        #region 方法
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // Both sprites are hidden at Init, and no code in this class shows either of them
            // again.
            uiBehaviour.m_Sprite_Crown.SetVisible(false);
            uiBehaviour.m_Sprite_Skiller.SetVisible(false);
        }


        /// <summary>
        /// 重置
        /// </summary>
        public override void Reset()
        {
        }
        /// <summary>
        /// 注册界面上的事件
        /// </summary>
        public override void RegisterEvent()
        {

        }

        public override void Update()
        {
            base.Update();
        }
        #endregion
    }
}
