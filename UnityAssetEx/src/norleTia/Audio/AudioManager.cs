/*
 * Plays background music and one-shot effects through two AudioSources on one object that survives
 * scene loads. Init must run before any other member, because Play, PlayMusic, StopMusic and the
 * IsMuted setter use the sources it creates and would throw a NullReferenceException without them.
 * Muting is a single flag shared by music and effects, so Enable and EnableEffect always give the
 * same answer.
 */
using Common;
using UnityEngine;

namespace norleTia.Audio
{
    /// <summary>
    /// 声音管理：一个循环的背景音乐源和一个音效源，挂在跨场景保留的对象上
    /// </summary>
    public class AudioManager : Singleton<AudioManager>, IAudioManager
    {
        private AudioSource m_audioMusic = null;
        private AudioSource m_audioEffect = null;
        /// <summary>
        /// These volumes are read only in Init and nothing here changes them, so both sources start
        /// and stay at 1.
        /// </summary>
        private float m_fVolumeMain = 1.0f;
        private float m_fVolumeEffect = 1.0f;
        private bool m_bMuted = false;

        public float VolumeMain
        {
            get { return m_fVolumeMain; }
        }

        public float VolumeEffect
        {
            get { return m_fVolumeEffect; }
        }

        public bool Enable
        {
            get { return !m_bMuted; }
        }

        public bool EnableEffect
        {
            get { return !m_bMuted; }
        }

        /// <summary>
        /// 静音对音乐和音效同时生效
        /// </summary>
        public bool IsMuted
        {
            get { return m_bMuted; }
            set
            {
                m_bMuted = value;
                m_audioMusic.mute = value;
                m_audioEffect.mute = value;
            }
        }

        public void Init()
        {
            GameObject obj = new GameObject("AudioManager");
            Object.DontDestroyOnLoad(obj);
            m_audioMusic = obj.AddComponent<AudioSource>();
            m_audioMusic.loop = true;
            m_audioMusic.volume = m_fVolumeMain;
            m_audioEffect = obj.AddComponent<AudioSource>();
            m_audioEffect.volume = m_fVolumeEffect;
        }

        /// <summary>
        /// 播放一次音效，打断上一个音效
        /// </summary>
        public void Play(string name)
        {
            // Every call builds a new clip; nothing is cached per name.
            m_audioEffect.clip = LoadClip(name);
            m_audioEffect.Play();
        }

        /// <summary>
        /// 循环播放背景音乐，替换正在放的曲子
        /// </summary>
        public void PlayMusic(string name)
        {
            m_audioMusic.clip = LoadClip(name);
            m_audioMusic.Play();
        }

        public void StopMusic()
        {
            m_audioMusic.Stop();
        }

        /// <summary>
        /// 工程里没有声音资源，片段只带声音的名字
        /// </summary>
        private AudioClip LoadClip(string name)
        {
            // Builds a clip of 1 sample on 1 channel at 44100 Hz, not streamed. One sample at that
            // rate lasts about 23 microseconds, so playback is silent and ends almost at once.
            return AudioClip.Create(name, 1, 1, 44100, false);
        }
    }
}
