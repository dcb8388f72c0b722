// Stand-in for UnityEngine.GameObject: components, tags, active state and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, persistent;
        bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            nameValue = name;
            Attach(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform => Alive((Transform)components[0]);
        public GameObject gameObject => Alive(this);
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        internal bool IsAsset => transform.root.gameObject.isAsset;

        public bool activeSelf
        {
            get { return active; }
            internal set { active = value; }
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            var behaviours = GetComponentsInChildren<MonoBehaviour>(true);
            active = value;
            if (activeInHierarchy)
            {
                Host.AwakeAll(behaviours);
            }
            else if (wasActive)
            {
                foreach (MonoBehaviour b in behaviours.Where(b => b.awoken && b.enabled))
                {
                    b.Disable();
                }
            }
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy && !g.IsAsset);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { r.m_Type0, r.m_Type1 }.Where(t => t != null && GetComponent(t) == null))
                {
                    AddComponent(needed);
                }
            }
            Component c = Attach(Deserialize((Component)Activator.CreateInstance(type, true)));
            if (c is MonoBehaviour b)
            {
                Host.AwakeAll(new[] { b });
            }
            return c;
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Host.behaviours.Add(b);
            }
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, found, includeInactive);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default;
        }

        /// <summary>
        /// Nothing is reported when no component has the method, unlike Unity, which by default
        /// logs an error when a message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                Host.Call(b, methodName, value);
            }
        }
    }
}
