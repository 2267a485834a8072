// Stand-in for Unity's Object (UnityEngine): names, Unity-style null checks, Instantiate, Find and Destroy.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool coreDestroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // Like Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        private static bool IsNull(Object o)
        {
            return o is null || o.coreDestroyed;
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent);
        }

        // Destruction waits for the end of the current phase of a frame, as Unity waits for the
        // end of the update loop; outside a frame it happens at once.
        public static void Destroy(Object obj)
        {
            Host.Destroy(obj);
        }

        // Active GameObjects of the scene and enabled behaviours only, as in Unity.
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in Host.FindAll(typeof(T), false))
            {
                return (T)o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            var found = new List<T>();
            foreach (Object o in Host.FindAll(typeof(T), includeInactive))
            {
                found.Add((T)o);
            }
            return found.ToArray();
        }
    }
}
