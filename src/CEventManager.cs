using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game-wide event bus. QueueEvent only queues: the events are delivered on the next frame, by
/// their runtime type, from a pump object that survives scene loads.
/// </summary>
public static class CEventManager
{
    public delegate void EventDelegate<T>(T e) where T : CEvent;

    private static readonly Dictionary<Type, List<Delegate>> m_Listeners = new Dictionary<Type, List<Delegate>>();
    private static readonly Queue<CEvent> m_EventQueue = new Queue<CEvent>();
    private static EventPump m_Pump;

    private class EventPump : MonoBehaviour
    {
        private void Update()
        {
            DispatchQueuedEvents();
        }
    }

    public static void AddListener<T>(EventDelegate<T> listener) where T : CEvent
    {
        List<Delegate> list;
        if (!m_Listeners.TryGetValue(typeof(T), out list))
        {
            list = new List<Delegate>();
            m_Listeners[typeof(T)] = list;
        }

        if (!list.Contains(listener))
        {
            list.Add(listener);
        }

        StartPump();
    }

    /// <summary>
    /// Delegates compare by target and method, so a new delegate for the same handler removes it.
    /// </summary>
    public static void RemoveListener<T>(EventDelegate<T> listener) where T : CEvent
    {
        List<Delegate> list;
        if (m_Listeners.TryGetValue(typeof(T), out list))
        {
            list.Remove(listener);
        }
    }

    public static void QueueEvent(CEvent evt)
    {
        m_EventQueue.Enqueue(evt);
        StartPump();
    }

    private static void StartPump()
    {
        if (m_Pump == null)
        {
            GameObject pumpObject = new GameObject("CEventManager");
            UnityEngine.Object.DontDestroyOnLoad(pumpObject);
            m_Pump = pumpObject.AddComponent<EventPump>();
        }
    }

    /// <summary>
    /// Delivers the events queued before this frame; those queued while delivering wait for the
    /// next one. Listeners added during a delivery miss it, and listeners removed during it are
    /// skipped.
    /// </summary>
    private static void DispatchQueuedEvents()
    {
        int count = m_EventQueue.Count;

        for (int i = 0; i < count; i++)
        {
            CEvent evt = m_EventQueue.Dequeue();
            List<Delegate> list;

            if (!m_Listeners.TryGetValue(evt.GetType(), out list))
            {
                continue;
            }

            foreach (Delegate listener in list.ToArray())
            {
                if (list.Contains(listener))
                {
                    listener.DynamicInvoke(evt);
                }
            }
        }
    }
}
