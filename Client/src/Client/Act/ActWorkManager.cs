/*
 * Runs ActWork items. Each one starts as soon as it is added and is updated on every Update. Once
 * IsFinished is true, End is called on it and it is dropped.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Client.Act
{
    public class ActWorkManager
    {
        private List<ActWork> m_listActWork = new List<ActWork>();

        public void Add(ActWork actWork)
        {
            if (actWork == null) { return; }

            m_listActWork.Add(actWork);
            actWork.Start();
        }

        public void Update()
        {
            // Walks backwards, so RemoveAt(i) does not shift entries that are still to be visited.
            for (System.Int32 i = m_listActWork.Count - 1; i >= 0; --i)
            {
                ActWork actWork = m_listActWork[i];

                if (actWork != null)
                {
                    actWork.Update();

                    if (actWork.IsFinished)
                    {
                        actWork.End();

                        m_listActWork.RemoveAt(i);
                    }
                }
            }
        }
    }
}
