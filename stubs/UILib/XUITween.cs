// Stand-in for the maker's UI library (an NGUI-based widget library): tweens. The tween helpers
// on a widget stand for tweens whose from/to values lived in the prefab, so they change no value:
// they only run for their duration of game time and then call their finished handlers. The
// position and scale tweens begun through XUITool move the object for real.
using UnityEngine;
using Client.UI.UICommon;

namespace UILib.XUIExt
{
    public abstract class XUITween : MonoBehaviour, ITweenHelper
    {
        // The prefab's duration; NGUI's default.
        private float m_fDuration = 1f;

        public void SetEnable(bool bEnable)
        {
            if (bEnable && !m_bEnable)
            {
                m_fStartTime = Time.time;
            }
            m_bEnable = bEnable;
        }

        public bool IsEnable()
        {
            return m_bEnable;
        }

        public bool IsError()
        {
            return false;
        }

        public void Play(bool bForward)
        {
            m_fStartTime = Time.time;
            m_bEnable = true;
        }

        public void Reset()
        {
            m_fStartTime = Time.time;
        }

        public void RegisterFinishedEventHandler(TweenFinishedEventHandler handler)
        {
            m_finishedHandler += handler;
        }

        private void Update()
        {
            if (m_bEnable && Time.time - m_fStartTime >= m_fDuration)
            {
                m_bEnable = false;
                if (m_finishedHandler != null)
                {
                    m_finishedHandler();
                }
            }
        }

        private bool m_bEnable = false;
        private float m_fStartTime = 0f;
        private TweenFinishedEventHandler m_finishedHandler = null;
    }

    public class XUITweenScale : XUITween
    {
    }

    public class XUITweenColor : XUITween
    {
    }

    /// <summary>
    /// Moves a value of the object from where it is to a target over a duration of game time.
    /// </summary>
    public abstract class XUITweenTo : MonoBehaviour
    {
        public static void Begin<T>(GameObject go, float duration, Vector3 to) where T : XUITweenTo
        {
            T tween = go.GetComponent<T>();
            if (null == tween)
            {
                tween = go.AddComponent<T>();
            }
            tween.m_from = tween.Value;
            tween.m_to = to;
            tween.m_fDuration = duration;
            tween.m_fStartTime = Time.time;
            tween.m_bPlaying = true;
        }

        protected abstract Vector3 Value { get; set; }

        private void Update()
        {
            if (!m_bPlaying)
            {
                return;
            }
            float factor = Mathf.Clamp01((Time.time - m_fStartTime) / m_fDuration);
            Value = Vector3.Lerp(m_from, m_to, factor);
            m_bPlaying = factor < 1f;
        }

        private Vector3 m_from;
        private Vector3 m_to;
        private float m_fDuration;
        private float m_fStartTime;
        private bool m_bPlaying = false;
    }

    public class XUITweenPosition : XUITweenTo
    {
        protected override Vector3 Value
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }
    }

    public class XUITweenScaleTo : XUITweenTo
    {
        protected override Vector3 Value
        {
            get { return transform.localScale; }
            set { transform.localScale = value; }
        }
    }
}
