/*
 * A timed event that holds a trigger time, an arbitrary Param and a one-shot callback, which
 * ActEventManager runs once Time.time reaches TriggerTime.
 */
using UnityEngine;
using System;

namespace Client.Act
{
    public class ActEvent
    {
        protected float m_fTriggerTime = 0.0f;

        public ActEvent()
        {

        }

        public float TriggerTime
        {
            get { return m_fTriggerTime; }
            set { m_fTriggerTime = value; }
        }
        public object Param { get; set; }
        public Action<ActEvent> TriggerCallBack { get; set; }

        public virtual void Trigger()
        {
            if (TriggerCallBack != null)
            {
                // The property is cleared before the call, so the callback runs at most once per
                // assignment, even if Trigger is reached again from inside it.
                Action<ActEvent> callback = this.TriggerCallBack;
                TriggerCallBack = null;
                callback(this);
            }
        }

        public void Reset()
        {
            m_fTriggerTime = 0.0f;
            TriggerCallBack = null;
        }

    }
}
