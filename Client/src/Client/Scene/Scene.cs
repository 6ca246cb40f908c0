/*
 * One phase of a level, run as an ordered list of steps. OnLoadFinished fills the list from XML,
 * creating each step through SceneStepBase.CreateSceneStep. Each Update call starts the current
 * step or updates it until it reports finished, then starts the next step, and calls Finish after
 * the last one. Dispose disposes every step and empties the list.
 */
using System.Collections.Generic;
using System;
using System.Xml;
using Client;
using Utility.Export;

namespace Client.Scene
{
    /// <summary>
    /// 描述一个时间轴上阶段的场景
    /// 因为某些场景（例如新手引导）需要隔帧监测引导任务的完成状态，所以场景类可能会需要Update
    /// </summary>
    class Scene : IDisposable
    {
        public int Id { get { return m_nId; } }

        protected int m_nCurrentStepIndex = 0;
        protected bool m_bStarted = false;
        protected bool m_bFinished = false;

        List<SceneStepBase> m_listStep = new List<SceneStepBase>();

        int m_nId = 0;
        bool m_bDisposed = false;

        IXLog m_log = XLog.GetLog<Scene>();

        /// <summary>
        /// 初始化场景
        /// </summary>
        /// <param name="nId"></param>
        public Scene(int nId)
        {
            m_nId = nId;
        }

        /// <summary>
        /// 初始化场景，这里可以做资源预加载
        /// </summary>
        public bool Init()
        {
            return true;
        }

        /// <summary>
        /// 场景更新
        /// </summary>
        public void Update()
        {
            // Nothing happens until m_bStarted is true, and nothing happens once the index is past
            // the last step.
            if (!m_bStarted)
            {
            }
            else if (0 <= m_nCurrentStepIndex && m_nCurrentStepIndex < m_listStep.Count)
            {
                SceneStepBase step = m_listStep[m_nCurrentStepIndex];

                if (step.IsFinished)
                {
                    // At most one step advances per call. The next step is started in this same
                    // call, so it does not wait for another Update before it begins.
                    m_nCurrentStepIndex++;
                    if (m_nCurrentStepIndex < m_listStep.Count)
                    {
                        step = m_listStep[m_nCurrentStepIndex];
                        step.Start();
                    }
                    else
                    {
                        Finish();
                    }

                }
                else
                {

                    if (step.IsStarted)
                    {
                        step.Update();
                    }
                    else
                    {
                        // A step not yet started, such as the first one, is started on its first
                        // visit and updated from the next call on.
                        step.Start();
                    }
                }
            }
        }

        /// <summary>
        /// 场景结束
        /// </summary>
        public void Finish()
        {
        }

        /// <summary>
        /// 加载xml文件
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <returns></returns>
        bool LoadXML(string strFilePath)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities referenced
            // by the file.
            doc.XmlResolver = null;
            doc.Load(strFilePath);

            return OnLoadFinished(doc);
        }

        /// <summary>
        /// Xml加载完毕
        /// </summary>
        /// <param name="doc"></param>
        bool OnLoadFinished(XmlDocument doc)
        {
            if (null == doc)
            {
                return false;
            }

            try
            {
                // The expected layout is a scene root holding a steps element with step children.
                // A missing root or steps element fails the load.
                XmlNode nodeRoot = doc.SelectSingleNode("scene");
                if (null == nodeRoot)
                {
                    m_log.Error("null == root");
                    return false;
                }

                XmlNode nodeSteps = nodeRoot.SelectSingleNode("steps");
                if (null == nodeSteps)
                {
                    m_log.Error("null == nodeSteps");
                    return false;
                }

                XmlNodeList nodeList = nodeSteps.SelectNodes("step");
                if (null == nodeList)
                {
                    m_log.Error("null == nodeList");
                    return false;
                }

                foreach (XmlNode node in nodeList)
                {
                    SceneStepBase step = SceneStepBase.CreateSceneStep(node, this);
                    // Steps of unknown type, or steps that fail to load, come back null and are
                    // skipped, so the list can hold fewer steps than the file.
                    if (step != null)
                    {
                        m_listStep.Add(step);
                    }
                }
            }
            catch (Exception e)
            {
                // Steps added before the exception stay in the list even though false is returned.
                m_log.Fatal(e.ToString());
                return false;
            }

            return true;
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            // Repeat calls are ignored, so each step is disposed at most once.
            if (m_bDisposed)
            {
                return;
            }

            if (disposing)
            {
                for (int i = 0; i < m_listStep.Count; ++i)
                {
                    SceneStepBase item = m_listStep[i];
                    item.Dispose();
                }

                m_listStep.Clear();
            }

            m_bDisposed = true;
        }


        #endregion
    }
}
