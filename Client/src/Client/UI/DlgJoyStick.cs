/*
 * Runs an on-screen joystick that turns the local role, and also turns it from the keyboard axes.
 * Pressing the mask sprite puts the knob under the finger and puts the background either on the
 * mask or, for a far press, at most twice MaxDistance from the touch toward the mask. The press
 * and drag handlers keep m_totalDelta as the touch's current screen point. Each frame Update reads
 * it to place the knob (clamped to a ring around the background), aim the arrow and call
 * ChangeDirection. Release and OnShow both snap the knob and background back onto the mask.
 */
using UnityEngine;
using Client;
using Client.UI.UICommon;
using Client.Player;
using Config;
using norleTia.Platform;

namespace Client.UI
{
    public class DlgJoyStick : DlgBase<DlgJoyStick, DlgJoyStickBehaviour>
    {
        public Vector2 TotalDelta
        {
            get;
            set;
        }

        /// <summary>
        /// Latest keyboard axis values, overwritten every Update.
        /// </summary>
        float x = 0f;
        float y = 0f;

        #region private member
        /// <summary>
        /// Set by CalculateLimitLength; only its length is used, as the knob's largest distance
        /// from the background.
        /// </summary>
        private Vector2 m_joyMovelimitDir = Vector2.zero;
        private Vector2 m_touchToCenterDir = Vector2.zero;
        /// <summary>
        /// Screen point the knob follows; see the press handler for how it reduces to the touch
        /// position.
        /// </summary>
        private Vector2 m_totalDelta = Vector2.zero;
        private Vector2 bgDelta = Vector2.zero;
        private Vector2 m_touchPosStart = Vector2.zero;
        private Vector2 touchPosCur = Vector2.zero;
        private const float MAX_DISTANCE = 60f;

        /// <summary>
        /// Screen-pixel radius, replaced in Init. MinDistance is the knob offset below which the
        /// arrow hides and the role is not turned.
        /// </summary>
        private float MaxDistance = 100f;
        private float MinDistance = 10f;
        private bool m_bPressed = false;
        #endregion

        #region override

        public override string fileName
        {
            get
            {
                return @"DlgJoyStick";
            }
        }

        public override int layer
        {
            get
            {
                return 0;
            }
        }

        public override void Init()
        {
            // Scales the configured range by screen height over 640: range 100 on a
            // 1280-pixel-high screen gives 200 pixels.
            MaxDistance = ConfigManager.singleton.GetControllerRange() * Screen.height / 640f;          
            uiBehaviour.m_Sprite_Arrow.SetVisible(false);
            // 0.3 alpha is the idle look; a press raises it to 0.8 and release sets it back.
            uiBehaviour.m_Sprite_BG.Alpha = 0.3f;
        }

        public override void Reset()
        {

        }

        public override void RegisterEvent()
        {
            uiBehaviour.m_Sprite_Mask.RegisterPressDownEventHandler(OnSpriteMaskPressDown);
            uiBehaviour.m_Sprite_Mask.RegisterPressUpEventHandler(OnSpriteMaskPressUp);
            uiBehaviour.m_Sprite_Mask.RegisterDragEventHandler(OnSpriteMaskDrag);
        }

        #endregion

        protected override void OnShow()
        {
            base.OnShow();

            m_bPressed = false;
            m_totalDelta = Vector2.zero;
            uiBehaviour.m_Sprite_Arrow.SetVisible(false);
            uiBehaviour.m_Sprite_Joy.CachedTransform.position = uiBehaviour.m_Sprite_Mask.CachedTransform.position;
            uiBehaviour.m_Sprite_BG.CachedTransform.position = uiBehaviour.m_Sprite_Mask.CachedTransform.position;
        }

        bool OnSpriteMaskPressUp(IXUIObject uiObject)
        {
            m_bPressed = false;
            uiBehaviour.m_Sprite_BG.Alpha = 0.3f;
            m_totalDelta = Vector2.zero;
            uiBehaviour.m_Sprite_Joy.CachedTransform.position = uiBehaviour.m_Sprite_Mask.CachedTransform.position;
            uiBehaviour.m_Sprite_BG.CachedTransform.position = uiBehaviour.m_Sprite_Mask.CachedTransform.position;
            // Puts the arrow's parent back on the background, where SetArrowSpriteDir also places
            // it.
            uiBehaviour.m_Sprite_Arrow.CachedTransform.parent.transform.position = uiBehaviour.m_Sprite_BG.CachedTransform.position;
            uiBehaviour.m_Sprite_Arrow.SetVisible(false);

            return true;
        }

        bool OnSpriteMaskPressDown(IXUIObject uiObject)
        {
            m_bPressed = true;
            uiBehaviour.m_Sprite_BG.SetVisible(true);
            uiBehaviour.m_Sprite_Joy.SetVisible(true);
            uiBehaviour.m_Sprite_BG.Alpha = 0.8f;

            m_touchPosStart = UIManager.singleton.CurrentTouch.Pos;
            touchPosCur = m_touchPosStart;

            Vector3 posTemp = new Vector3(m_touchPosStart.x, m_touchPosStart.y, 0);
            // Vector from the touch to the mask centre, both in screen pixels.
            m_touchToCenterDir = (Vector2)UIManager.singleton.UICamera.WorldToScreenPoint(new Vector3(uiBehaviour.m_Sprite_Mask.CachedTransform.position.x, uiBehaviour.m_Sprite_Mask.CachedTransform.position.y, 0))
            - new Vector2(posTemp.x, posTemp.y);

            posTemp = UIManager.singleton.UICamera.ScreenToWorldPoint(posTemp);
            uiBehaviour.m_Sprite_Joy.CachedTransform.position = posTemp;

            // Must run after touchPosCur and m_touchToCenterDir are set, because it builds the
            // knob limit from both.
            CalculateLimitLength();

            // A press near the centre keeps the background where it is; only the knob moves to the
            // touch. As for a far press, the start point is the background's screen position.
            if (m_touchToCenterDir.magnitude < MaxDistance)
            {
                m_touchPosStart = touchPosCur + m_touchToCenterDir;
                // m_touchPosStart minus m_touchToCenterDir equals touchPosCur in both branches, so
                // m_totalDelta is the press point plus TotalDelta: a press at (100,100) with
                // TotalDelta (30,-10) gives (130,90).
                m_totalDelta = (UIManager.singleton.CurrentTouch.TotalDelta + m_touchPosStart - m_touchToCenterDir);
                uiBehaviour.m_Sprite_BG.CachedTransform.position = uiBehaviour.m_Sprite_Mask.CachedTransform.position;

                return true;
            }
            // Caps the offset at 2 × MaxDistance. Up to that, touch plus offset is the mask's own
            // screen point. Beyond it, say MaxDistance 100 and a touch 350 pixels away, the
            // background lands 200 pixels from the touch toward the mask.
            if (m_touchToCenterDir.magnitude > 2 * MaxDistance)
            {
                m_touchToCenterDir = 2 * MaxDistance * m_touchToCenterDir.normalized;
            }

            Vector2 posScreen = touchPosCur + m_touchToCenterDir;

            Vector3 posScreentemp = new Vector3(posScreen.x, posScreen.y, 0);
            Vector3 posWorld = UIManager.singleton.UICamera.ScreenToWorldPoint(posScreentemp);
            uiBehaviour.m_Sprite_BG.CachedTransform.position = posWorld;

            m_touchPosStart = posScreentemp;

            SetArrowSpriteDir((touchPosCur - m_touchPosStart));

            m_totalDelta = (UIManager.singleton.CurrentTouch.TotalDelta + m_touchPosStart - m_touchToCenterDir);

            // Only far presses reach this behaviour log.
            PluginToolWrapper.singleton.LogBehaviour(EBehaviourType.Changjingcaozuo5);

            return true;
        }

        private void CalculateLimitLength()
        {
            // CurrentTouch.Pos is read in the same press as touchPosCur, so the result is minus
            // this gap, with length 2 × MaxDistance. A press exactly on the mask centre normalizes
            // to zero and gives length 0.
            Vector2 gap = 2 * MaxDistance * m_touchToCenterDir.normalized;
            Vector2 posScreen = touchPosCur + gap;

            Vector3 posScreentemp = new Vector3(posScreen.x, posScreen.y, 0);
            Vector3 posWorld = UIManager.singleton.UICamera.ScreenToWorldPoint(posScreentemp);

            m_joyMovelimitDir = UIManager.singleton.CurrentTouch.Pos - new Vector2(posScreentemp.x, posScreentemp.y);
        }

        public void SetArrowSpriteDir(Vector2 arrowSpriteDir)
        {
            uiBehaviour.m_Sprite_Arrow.CachedTransform.parent.transform.position = uiBehaviour.m_Sprite_BG.CachedTransform.position;
            // Looks along the given screen direction in the XY plane, then applies a fixed
            // Euler(0, 90, 180) turn on top.
            uiBehaviour.m_Sprite_Arrow.CachedTransform.parent.rotation = Quaternion.LookRotation(new Vector3(arrowSpriteDir.x, arrowSpriteDir.y, 0)) * Quaternion.Euler(0, 90, 180);
        }

        private bool OnSpriteMaskDrag(IXUIObject uiObject, Vector2 delta)
        {
            // Ignores the delta argument and recomputes the target from the touch's TotalDelta,
            // the same formula as on press.
            m_totalDelta = UIManager.singleton.CurrentTouch.TotalDelta + m_touchPosStart - m_touchToCenterDir;

            return true;
        }


        public override void Update()
        {
            // The keyboard turns the role on any non-zero input, even before the dialog is
            // prepared and whether or not the joystick is pressed.
            y = Input.GetAxis("Vertical");
            x = Input.GetAxis("Horizontal");
            Vector2 input = Vector2.zero;
            input.x = x;
            input.y = y;
            if (input != Vector2.zero)
            {
                PlayerRole.singleton.ChangeDirection(input);
            }

            if (Prepared)
            {
                if (m_bPressed)
                {
                    // Captured before placement, so the role turns toward this unclamped target
                    // rather than toward where the knob ends up.
                    Vector2 posScreenDelta = m_totalDelta;


                    Vector2 screenPosJoy = UIManager.singleton.UICamera.WorldToScreenPoint(new Vector3(uiBehaviour.m_Sprite_Joy.CachedTransform.position.x, uiBehaviour.m_Sprite_Joy.CachedTransform.position.y, 0));
                    Vector2 screenPosBG = UIManager.singleton.UICamera.WorldToScreenPoint(new Vector3(uiBehaviour.m_Sprite_BG.CachedTransform.position.x, uiBehaviour.m_Sprite_BG.CachedTransform.position.y, 0));
                    // Measured from where the previous frame left the knob, before this frame
                    // moves it.
                    Vector2 delta = screenPosJoy - screenPosBG;


                    // Beyond 2 × MaxDistance from the background, the knob is set on a ring in the
                    // target's direction, with m_joyMovelimitDir's length as radius; within it,
                    // the knob sits on the target.
                    if((m_totalDelta - screenPosBG).magnitude > 2 * MaxDistance)
                    {
                        Vector3 posWorld;
                        Vector2 posScreenGap = (m_totalDelta - screenPosBG).normalized * m_joyMovelimitDir.magnitude + screenPosBG;
                        posWorld = UIManager.singleton.UICamera.ScreenToWorldPoint(new Vector3(posScreenGap.x, posScreenGap.y, 0));
                        uiBehaviour.m_Sprite_Joy.CachedTransform.position = posWorld;
                    }
                    else
                    {
                        Vector3 posWorld = UIManager.singleton.UICamera.ScreenToWorldPoint(new Vector3(m_totalDelta.x, m_totalDelta.y, 0));
                        uiBehaviour.m_Sprite_Joy.CachedTransform.position = posWorld;
                    }
                    
                    // With MinDistance 10, a knob 8 pixels from the background hides the arrow
                    // and, below, skips the turn.
                    if (delta.magnitude < MinDistance)
                    {
                        uiBehaviour.m_Sprite_Arrow.SetVisible(false);
                    }
                    else
                    {
                        uiBehaviour.m_Sprite_Arrow.SetVisible(true);
                    }
                    SetArrowSpriteDir(delta);

                    if (posScreenDelta != Vector2.zero)
                    {
                        if (delta.magnitude < MinDistance)
                        {
                            return;
                        }
                        PlayerRole.singleton.ChangeDirection(posScreenDelta - screenPosBG);
                    }
                }
                else
                {
                    // While not pressed, the knob is held on the background every frame.
                    uiBehaviour.m_Sprite_Joy.CachedTransform.position = uiBehaviour.m_Sprite_BG.CachedTransform.position;
                }
            }
        }

        private float GetVector2Angle(Vector2 from, Vector2 to)
        {
            // Signed angle in degrees: Vector2.Angle gives 0–180 and the sign of the cross
            // product's z picks the side, so (1,0) to (0,1) gives +90 and the reverse gives -90.
            float angle;
            Vector3 cross = Vector3.Cross(from, to);
            angle = Vector2.Angle(from, to); //计算夹角
            return cross.z > 0 ? angle : -angle;
        }
    }
}
