// Stand-in for Koreographer (SonicBloom.Koreo): keeps the callbacks registered per event ID and calls
// them when the host sends that event (Koreographer.Instance.SendEvent(eventID)); no music is analysed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SonicBloom.Koreo
{
    public delegate void KoreographyEventCallback(KoreographyEvent koreoEvent);

    public class KoreographyEvent
    {
    }

    // Marks a string field as a Koreography event ID (an inspector drop-down in Unity).
    [AttributeUsage(AttributeTargets.Field)]
    public class EventIDAttribute : Attribute
    {
    }

    public class Koreographer : MonoBehaviour
    {
        static Koreographer instance;

        public static Koreographer Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<Koreographer>();
                if (instance == null) instance = new GameObject("Koreographer").AddComponent<Koreographer>();
                return instance;
            }
        }

        Dictionary<string, List<KoreographyEventCallback>> callbacks = new Dictionary<string, List<KoreographyEventCallback>>();

        void Awake()
        {
            if (instance == null) instance = this;
        }

        // Like Unity's multicast delegates, registering the same callback twice calls it twice.
        public void RegisterForEvents(string eventID, KoreographyEventCallback callback)
        {
            if (!callbacks.TryGetValue(eventID, out List<KoreographyEventCallback> list))
                callbacks[eventID] = list = new List<KoreographyEventCallback>();
            list.Add(callback);
        }

        public void UnregisterForEvents(string eventID, KoreographyEventCallback callback)
        {
            if (callbacks.TryGetValue(eventID, out List<KoreographyEventCallback> list)) list.RemoveAll(cb => cb == callback);
        }

        // Host side: an event with this ID happens now.
        public void SendEvent(string eventID)
        {
            if (!callbacks.TryGetValue(eventID, out List<KoreographyEventCallback> list)) return;
            // Callbacks whose MonoBehaviour was destroyed are dropped.
            list.RemoveAll(cb => cb.Target is UnityEngine.Object o && o == null);
            foreach (KoreographyEventCallback cb in list.ToArray()) cb(new KoreographyEvent());
        }
    }
}
