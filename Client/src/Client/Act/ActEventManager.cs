/*
 * Queues ActEvents in insertion order. Each Update fires and removes every event whose TriggerTime
 * has come, then runs the registered finish handlers once the queue is empty. Finish handlers fire
 * once and are then dropped, so they must be registered again for the next act.
 */
using UnityEngine;
using Utility.Export;
using Common;


namespace Client.Act
{
    using System.Collections.Generic;
    using System;
    public class ActEventManager : Singleton<ActEventManager>
    {
        private LinkedList<ActEvent> m_listActEvent = new LinkedList<ActEvent>();

        private System.Action m_eventHandlerOnActFinish = null;

        private IXLog m_log = XLog.GetLog<ActEventManager>();
        public ActEventManager()
        {
        }

        public void AddEvent(ActEvent actEvent)
        {
            if (actEvent == null) return;

            m_listActEvent.AddLast(actEvent);
        }

        public void RegisterActFinishEventHandle(System.Action eventHandler)
        {
            if (eventHandler == null) { return; }

            // Handlers are combined into one multicast delegate, so registering the same method
            // twice runs it twice.
            m_eventHandlerOnActFinish += eventHandler;
        }

        public void Update()
        {
            try
            {
                float time = Time.time;
                LinkedListNode<ActEvent> p = m_listActEvent.First;
                LinkedListNode<ActEvent> pNext;

                while (p != null)
                {
                    // Next is read before a possible Remove(p), since a removed node no longer
                    // links into the list.
                    pNext = p.Next;

                    ActEvent actEvent = p.Value;

                    // An event left at the default TriggerTime of 0 fires on the first Update.
                    if (time >= actEvent.TriggerTime)
                    {
                        try
                        {
                            actEvent.Trigger();
                        }
                        catch (Exception ex)
                        {
                            m_log.Fatal(ex.ToString());
                        }

                        // Removed even when Trigger threw, so a failing event is not retried every
                        // frame.
                        m_listActEvent.Remove(p);
                    }

                    p = pNext;
                }

                if (m_eventHandlerOnActFinish != null)
                {
                    // This also holds when nothing was ever queued, so handlers then fire on the
                    // first Update after registration.
                    if (m_listActEvent.Count == 0)
                    {
                        Action eventHandler = m_eventHandlerOnActFinish;
                        // Cleared before the call, so a handler that registers a new one during
                        // the call keeps it for the next empty queue.
                        m_eventHandlerOnActFinish = null;

                        eventHandler();
                    }
                }
            }
            catch (Exception ex)
            {
                m_log.Fatal(ex.ToString());
            }
        }
    }
}
