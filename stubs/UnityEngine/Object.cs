// Stand-in for UnityEngine.Object, ScriptableObject and MissingReferenceException: names, destruction, Instantiate and Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityStandIn;

namespace UnityEngine
{
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }

    public class Object
    {
        internal bool destroyed;
        internal string nameValue = "";

        internal virtual Object Named => this;

        internal virtual Object Clone() => (Object)MemberwiseClone();

        public string name
        {
            get { return Named.nameValue; }
            set { Named.nameValue = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Gives only the name, unlike Unity, which adds the type in parentheses.
        /// </summary>
        public override string ToString() => name;

        internal T Alive<T>(T value) => destroyed ? throw new MissingReferenceException(GetType().Name + " " + name + " was destroyed but is still used") : value;

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t) => Host.QueueDestroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            // A target that is neither a GameObject nor a Component, such as a ScriptableObject,
            // throws a NullReferenceException here, while Unity accepts any Object.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.persistent = true;
        }

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>()
        {
            // Only components are gathered, so FindObjectsOfType<GameObject> comes back empty,
            // unlike Unity, which returns the GameObjects.
            return Host.objects.Where(g => g.activeInHierarchy && !g.IsAsset)
                .SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false, default, default);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false, default, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, null, true, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Instantiate(original, parent, true, position, rotation);

        static T Instantiate<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.Clone();
                copy.nameValue = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<object, object>();
            GameObject clone = CopyHierarchy(source, map);
            clone.name = source.name + "(Clone)";
            clone.transform.SetParent(parent, false);
            if (placed)
            {
                clone.transform.position = position;
                clone.transform.rotation = rotation;
            }
            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            Host.AwakeAll(clone.GetComponentsInChildren<MonoBehaviour>(true));
            return (T)map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                map[c] = copy.Attach(Deserialize((Component)Activator.CreateInstance(c.GetType(), true)));
            }
            foreach (Transform child in source.transform.children)
            {
                CopyHierarchy(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        internal static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engineType ? !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) : SerializedField(f))
                    {
                        f.SetValue(target, Remap(f.GetValue(source), map));
                    }
                }
            }
        }

        internal static Component Deserialize(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (SerializedField(f) && f.GetValue(c) == null && !typeof(Object).IsAssignableFrom(ft))
                    {
                        f.SetValue(c, ft == typeof(string) ? "" : ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft, true));
                    }
                }
            }
            return c;
        }

        static bool SerializedField(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serialized(f.FieldType);
        }

        static bool Serialized(Type t)
        {
            return t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)
                || typeof(UnityEventBase).IsAssignableFrom(t) || t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out object mapped) ? mapped : o;
                case UnityEventBase e:
                    // The copy gets a new event with no listeners, unlike Unity, which keeps the
                    // persistent listeners set in the inspector.
                    return Activator.CreateInstance(e.GetType());
                case string _:
                    return value;
                case Array a:
                    Array copy = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++)
                    {
                        copy.SetValue(Remap(a.GetValue(i), map), i);
                    }
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        newList.Add(Remap(item, map));
                    }
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false) || value is Delegate)
            {
                return value;
            }
            object clone = RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, clone, map);
            return clone;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// No Awake or OnEnable runs here, unlike Unity's CreateInstance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }
}
