/*
 * Base class for scene steps, with the lifecycle that Scene drives. Start records the start time
 * and marks the step started. Update finishes the step once its Time has elapsed, and Finish marks
 * it finished. CreateSceneStep builds the subclass named by a step element's type attribute, reads
 * its optional time attribute and lets the subclass parse the rest through Load. Subclasses
 * override Load and Start to add their own data and actions.
 */
using System;
using System.Globalization;
using System.Xml;
using Client;
using Utility.Export;

namespace Client.Scene
{
    /// <summary>
    /// 场景中的阶段信息
    /// </summary>
    class SceneStepBase : IDisposable
    {
        // 场景阶段类型
        public EnumSceneStepType StepType
        {
            get { return m_eSceneStepType; }
        }

        // 所属场景
        public Scene Scene { get; set; }

        // 持续时间
        public float Time { get; set; }

        // 是否完成
        public bool IsFinished
        {
            get
            {
                return m_bFinished;
            }
        }

        // 是否开始
        public bool IsStarted 
        {
            get
            {
                return m_bStarted;
            }
        }

        //创建次生类
        public static SceneStepBase CreateSceneStep(XmlNode node, Scene scene)
        {
            SceneStepBase step = null;

            try
            {
                XmlElement elementStep = (XmlElement)node;
                string strType = elementStep.GetAttribute("type");
                // Matching ignores case, so EnemyBorn and enemyborn both work. waittip creates no
                // step and logs nothing, so such elements are dropped.
                switch (strType.ToLower())
                {
                    case "enemyborn":
                        step = new SceneStepEnemyBorn();
                        break;
                    case "waittip":
                        break;
                    default:
                        XLog.GetLog<SceneStepBase>().Error(string.Format("Can't Match Type:elementStep={0},{1}",
                            strType, elementStep.OuterXml));
                        break;
                }

                if (step != null)
                {
                    step.Scene = scene;

                    if (elementStep.HasAttribute("time"))
                    {
                        // Parsed with the invariant culture, so a value like 2.5 reads the same on
                        // every locale. Without the attribute, Time stays 0.
                        step.Time = (float)Convert.ToDouble(elementStep.GetAttribute("time"), CultureInfo.InvariantCulture);
                    }

                    bool bRet = step.Load(elementStep);
                    if (!bRet)
                    {
                        XLog.GetLog<SceneStepBase>().Error(string.Format("tutorialStep.Load(elementStep):elementStep={0}", elementStep.OuterXml));
                        return null;
                    }
                }
            }
            catch (Exception e)
            {
                // Any parse or cast failure, including a non-element node or a bad number, is
                // logged and yields null instead of propagating.
                XLog.GetLog<SceneStepBase>().Fatal(e.ToString());
                return null;
            }

            return step;
        }

        protected EnumSceneStepType m_eSceneStepType = EnumSceneStepType.eSceneStepType_Undefined;

        Scene m_scene = null;

        bool m_bFinished = false;
        bool m_bStarted = false;

        float m_fStartTime = 0.0f;

        bool m_bDisposed = false;

        IXLog m_log = XLog.GetLog<SceneStepBase>();

        public SceneStepBase()
        {
            m_eSceneStepType = EnumSceneStepType.eSceneStepType_Undefined;
        }

        /// <summary>
        /// 开始阶段
        /// </summary>
        public virtual void Start()
        {
            m_fStartTime = UnityEngine.Time.time;
            m_bStarted = true;
            m_log.Debug(string.Format("{0}: Start", StepType));
        }

        /// <summary>
        /// Update
        /// </summary>
        public virtual void Update()
        {
            if (Time >= 0)
            {
                // A step with Time 3 started at 10 s finishes on the first Update after 13 s. Time
                // 0 finishes on the first Update with any elapsed time, and a negative Time never
                // finishes by timer.
                if (UnityEngine.Time.time - m_fStartTime > Time)
                {
                    Finish(null);
                }
            }
        }

        /// <summary>
        /// 重置为可重来状态
        /// </summary>
        public virtual void Reset()
        {
            // Clears the start time and both flags so the step can be started again.
            m_fStartTime = 0.0f;
            m_bStarted = false;
            m_bFinished = false;
        }

        /// <summary>
        /// 完成阶段
        /// </summary>
        public virtual bool Finish(object customObj)
        {
            m_bFinished = true;

            // When m_scene is set, running the scene's Update right away lets it move to the next
            // step in the same call.
            if (m_scene != null)
            { 
                //强制判断规则
                m_scene.Update();
            }

            return true;
        }

        /// <summary>
        /// 解析xml
        /// </summary>
        /// <param name="nodeStep"></param>
        public virtual bool Load(XmlNode nodeStep)
        {
            return true;
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (m_bDisposed)
            {
                return;
            }

            if (disposing)
            {
            }

            m_bDisposed = true;
        }

        #endregion
    }
}
