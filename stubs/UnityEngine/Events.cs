// Stands in for Unity's UnityEngine.Events (UnityAction delegates and runtime listeners of UnityEvent).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>
        /// Only runtime listeners are kept and none can be removed, unlike Unity's UnityEvent,
        /// which also has RemoveListener and RemoveAllListeners.
        /// </summary>
        readonly List<Delegate> calls = new List<Delegate>();

        protected void Add(Delegate call) => calls.Add(call);
        // Listeners added while invoking take effect from the next Invoke.
        protected Delegate[] Calls => calls.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);

        public void Invoke()
        {
            foreach (UnityAction c in Calls)
                c();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> c in Calls)
                c(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => Add(call);

        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (UnityAction<T0, T1, T2> c in Calls)
                c(arg0, arg1, arg2);
        }
    }
}
