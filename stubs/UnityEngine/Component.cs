// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour and the coroutine yield instructions.
using System;
using System.Collections;
using UnityStandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized]
        internal GameObject owner;

        internal override Object Named => owner;

        public GameObject gameObject
        {
            get { return Alive(owner); }
            internal set { owner = value; }
        }

        public Transform transform => gameObject.transform;

        /// <summary>
        /// Write-only here, while Unity's Component.tag can also be read.
        /// </summary>
        public string tag
        {
            set { gameObject.tag = value; }
        }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (value == enabledValue)
                {
                    return;
                }
                enabledValue = value;
                if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        Host.Call(b, "OnEnable");
                    }
                    else
                    {
                        Host.Call(b, "OnDisable");
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized]
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine) => routine.done = true;

        public void StopAllCoroutines() => Host.StopCoroutines(this);

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time });

        internal void Disable()
        {
            Host.Call(this, "OnDisable");
            Host.StopCoroutines(this);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done, endOfFrame;
        internal int readyFrame;
        internal float readyTime;
        internal Coroutine waitingOn;
    }
}
