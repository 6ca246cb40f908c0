/*
 * Animates the rule tip's disc of palm, rock and shear sprites, which turns in 120-degree steps
 * around a centre sprite. Init pushes each sprite out to a set radius from the centre and records
 * each sprite's rotation. Each OnRefresh starts a coroutine that spins the palm sprite's parent
 * while holding the three sprites at their recorded rotations. When the disc reaches the next
 * step, the coroutine snaps it to that step's angle and pushes the sprites back onto the radius.
 * The step index and the running angle persist between refreshes, so each refresh advances one
 * step, and after the third step the disc wraps back to zero.
 */
using Client.UI.UICommon;
using Common;
using Config;
using norleTia.Platform;
using UnityEngine;
using System.Collections;
using Client.GameMain;

namespace Client.UI
{
    public class DlgRuleTip
        : DlgBase<DlgRuleTip, DlgRuleTipBehaviour>
    {
        #region 变量

        /// <summary>
        /// 旋转圆盘的值
        /// </summary>
        private float m_fRationValue = 0;

        /// <summary>
        /// 旋转圆盘的角度的下标
        /// </summary>
        private int m_nAnglureIndex = 1;

        /// <summary>
        /// 存储圆盘角度的值
        /// </summary>
        private float[] m_fRationValues = new float[] {0, 120, 240};

        /// <summary>
        /// Each sprite's world rotation as recorded in Init. The coroutine writes these back every
        /// frame, so the sprites keep this rotation while their parent turns.
        /// </summary>
        private Quaternion m_rockStartRation;
        private Quaternion m_palmStartRation;
        private Quaternion m_shearStartRation;

        #endregion

        #region 属性

        public override string fileName
        {
            get { return "DlgRuleTip"; }
        } 

        #endregion

        #region 方法
        public override void Init()
        {
            // Placement on the radius runs before the rotations are recorded; each sprite is
            // measured only against the centre sprite.
            RestRotatingPosition(uiBehaviour.m_Sprite_palm);
            RestRotatingPosition(uiBehaviour.m_Sprite_rock);
            RestRotatingPosition(uiBehaviour.m_Sprite_shear);
            m_shearStartRation = uiBehaviour.m_Sprite_shear.CachedTransform.rotation;
            m_palmStartRation = uiBehaviour.m_Sprite_palm.CachedTransform.rotation;
            m_rockStartRation = uiBehaviour.m_Sprite_rock.CachedTransform.rotation;
            uiBehaviour.m_Label_Now.SetText(Singleton<LanguageManager>.singleton.GetLabelById(58));
            uiBehaviour.m_Label_Enemy.SetText(Singleton<LanguageManager>.singleton.GetLabelById(59));
            uiBehaviour.m_Label_Free.SetText(Singleton<LanguageManager>.singleton.GetLabelById(60));
        }

        public override void Reset()
        {
        }

        public override void RegisterEvent()
        {
        }

        protected override void OnRefresh()
        {
            base.OnRefresh();
            RotatingDiskRuleTip();
        }

        /// <summary>
        /// 旋转圆盘
        /// </summary>
        private void RotatingDiskRuleTip()
        {
            // The coroutine is hosted by GameBehaviour.Instance and keeps its progress in this
            // dialog's fields across frames.
            GameBehaviour.Instance.StartCoroutine(RotatingDisk());
        }

        private IEnumerator RotatingDisk()
        {
            while (true)
            {
                // The target for the current step is -120 times the index. Index 1 stops at -120
                // and index 2 at -240. Index 3 becomes 4 % 4 = 0, which resets the index to 1 and
                // the angle to 0, the same pose as -360.
                if (m_fRationValue <= -m_nAnglureIndex * 120)
                {
                    m_nAnglureIndex++;
                    m_nAnglureIndex %= 4;
                    if (m_nAnglureIndex != 0)
                    {
                        break;
                    }
                    m_nAnglureIndex = 1;
                    m_fRationValue = 0;
                    break;
                }
                // Turns 300 degrees a second toward negative z, so one 120-degree step takes about
                // 0.4 s. Any overshoot past the step stays in m_fRationValue and carries into the
                // next refresh.
                m_fRationValue -= 300f * Time.deltaTime;
                // The angle is truncated to a whole degree before it is applied.
                uiBehaviour.m_Sprite_palm.CachedTransform.parent.rotation = Quaternion.Euler(new Vector3(0, 0, (int)m_fRationValue));
                uiBehaviour.m_Sprite_palm.CachedTransform.rotation = m_palmStartRation;
                uiBehaviour.m_Sprite_rock.CachedTransform.rotation = m_rockStartRation;
                uiBehaviour.m_Sprite_shear.CachedTransform.rotation = m_shearStartRation;
                yield return new WaitForEndOfFrame();
            }
            // Snaps to the exact step angle, dropping the last frame's overshoot. Index 2 gives
            // -120, index 3 gives -240, and index 1 after the wrap gives 0.
            uiBehaviour.m_Sprite_palm.CachedTransform.parent.rotation = Quaternion.Euler(new Vector3(0, 0,
                -m_fRationValues[m_nAnglureIndex - 1]));
            uiBehaviour.m_Sprite_palm.CachedTransform.rotation = m_palmStartRation;
            uiBehaviour.m_Sprite_rock.CachedTransform.rotation = m_rockStartRation;
            uiBehaviour.m_Sprite_shear.CachedTransform.rotation = m_shearStartRation;
            // After the turn, each sprite is pushed back onto the radius.
            RestRotatingPosition(uiBehaviour.m_Sprite_palm);
            RestRotatingPosition(uiBehaviour.m_Sprite_rock);
            RestRotatingPosition(uiBehaviour.m_Sprite_shear);
        }

        /// <summary>
        /// Moves a sprite along the line from the centre sprite through it, to a screen distance of
        /// the UI camera's pixel height divided by the configured rotating distance. Example: a
        /// height of 1080 and a distance of 4 give a 270-pixel radius. The work is done in screen
        /// space and converted back at depth 0. A sprite lying exactly on the centre gets a zero
        /// direction and stays on the centre.
        /// </summary>
        private void RestRotatingPosition(IXUIObject roleGameObj)
        {
            //计算角色控件中点的屏幕坐标
            var roleScreenPos = UIManager.singleton.UICamera.WorldToScreenPoint(roleGameObj.CachedTransform.position);
            //计算圆盘心控件左下角的屏幕坐标
            var roundScreenPos =
                UIManager.singleton.UICamera.WorldToScreenPoint(uiBehaviour.m_Sprite_Round.CachedTransform.position);
            //计算因为旋转角色控件与圆盘心所在方向的单位矢量
            var vecToward = ((Vector2) roleScreenPos - (Vector2) roundScreenPos).normalized;
            //控制角色显示在圆的半径值
            var radius = UIManager.singleton.UICamera.pixelHeight / ConfigManager.singleton.GetRotatingDistance();
            vecToward = vecToward*radius;
            vecToward = (Vector2) roundScreenPos + vecToward;
            roleGameObj.CachedTransform.position =
                UIManager.singleton.UICamera.ScreenToWorldPoint(new Vector3(vecToward.x, vecToward.y, 0));
        }
        #endregion
    }
}
