// Stand-in for Unity's GameObject (UnityEngine): components, activation through the hierarchy, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // Made inside Host.BuildPrefab: an asset outside the scene, with no life cycle.
        internal readonly bool isAsset;
        private Transform ownTransform;
        private bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false, true)
        {
        }

        public GameObject(string name, params Type[] components)
            : this(name, Array.Exists(components ?? Type.EmptyTypes, t => t == typeof(RectTransform)), true)
        {
            foreach (Type type in components ?? Type.EmptyTypes)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string name, bool rectTransform, bool activeSelf)
        {
            this.name = name;
            active = activeSelf;
            isAsset = Host.InPrefab;
            ownTransform = rectTransform ? new RectTransform() : new Transform();
            ownTransform.coreOwner = this;
            components.Add(ownTransform);
            Host.Register(this);
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = ownTransform.parent;
                return active && (parent is null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            Host.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return AddComponentInternal(componentType, true);
        }

        internal Component AddComponentInternal(Type type, bool addRequired)
        {
            // The owner is never checked for destruction, so a component can still be added to a
            // destroyed GameObject, where Unity throws MissingReferenceException.
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent needs a concrete Component type, not " + type);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(ownTransform))
                {
                    return ownTransform;
                }
                if (type == typeof(RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                    return ownTransform;
                }
                Debug.LogError("Can't add a second Transform to " + name);
                return null;
            }
            if (addRequired)
            {
                foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                {
                    foreach (Type needed in require.Types)
                    {
                        if (needed != null && GetComponent(needed) is null)
                        {
                            AddComponentInternal(needed, true);
                        }
                    }
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.coreOwner = this;
            components.Add(component);
            Host.Register(component);
            Host.Refresh(component);
            return component;
        }

        private void ReplaceTransform(RectTransform replacement)
        {
            Transform old = ownTransform;
            replacement.coreOwner = this;
            replacement.TakeOver(old);
            components[components.IndexOf(old)] = replacement;
            ownTransform = replacement;
            old.coreDestroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return components.FindAll(type.IsInstanceOfType).ToArray();
        }

        // Depth first from this object; inactive objects are skipped unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (includeInactive || activeInHierarchy)
            {
                T found = GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            foreach (Transform child in ownTransform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        // Calls the parameterless method of that name, private ones too, on every component that
        // has one. Like Unity, nothing is sent to an inactive object.
        public void SendMessage(string methodName)
        {
            // A destroyed object quietly ignores the message in this stub, whereas Unity throws
            // MissingReferenceException when a destroyed GameObject is used.
            if (coreDestroyed || !activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                received |= Host.Call(c, methodName);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
