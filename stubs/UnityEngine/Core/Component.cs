// Stand-in for Unity's Component, Behaviour, MonoBehaviour and ScriptableObject (UnityEngine).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject coreOwner;
        // Life cycle state kept by Host: Awake called, OnEnable called (and no OnDisable since), Start called.
        internal bool coreAwoken;
        internal bool coreLive;
        internal bool coreStarted;
        // Being destroyed or torn down with its scene: no more life cycle changes.
        internal bool coreEnding;

        public GameObject gameObject
        {
            get { return coreOwner; }
        }

        public Transform transform
        {
            get { return coreOwner.transform; }
        }

        public override string name
        {
            get { return coreOwner.name; }
            set { coreOwner.name = value; }
        }

        internal virtual bool EnabledFlag
        {
            get { return true; }
        }

        public T GetComponent<T>()
        {
            return coreOwner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return coreOwner.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return coreOwner.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return coreOwner.GetComponentInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName)
        {
            coreOwner.SendMessage(methodName);
        }
    }

    public class Behaviour : Component
    {
        internal bool coreEnabled = true;

        public bool enabled
        {
            get { return coreEnabled; }
            set
            {
                if (coreEnabled == value)
                {
                    return;
                }
                coreEnabled = value;
                Host.Refresh(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return coreEnabled && !coreOwner.isAsset && coreOwner.activeInHierarchy; }
        }

        internal override bool EnabledFlag
        {
            get { return coreEnabled; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
        // Like Unity, the new instance gets Awake and OnEnable at once.
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            Host.Call(instance, "Awake");
            Host.Call(instance, "OnEnable");
            return instance;
        }
    }
}
