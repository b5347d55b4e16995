// Stand-in for the Unity engine (UnityEngine): Component and Behaviour, written for this project's console Player.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool enabledCalled;
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool destroyCalled;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go?.transform; }
        }

        public override string name
        {
            get { return go != null ? go.name : objName; }
            set
            {
                if (go != null)
                {
                    go.name = value;
                }
            }
        }

        public T GetComponent<T>()
        {
            return go != null ? go.GetComponent<T>() : default(T);
        }

        public Component GetComponent(Type type)
        {
            return go?.GetComponent(type);
        }

        public T GetComponentInChildren<T>()
        {
            return go != null ? go.GetComponentInChildren<T>() : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return go != null ? go.GetComponentsInChildren<T>(includeInactive) : new T[0];
        }

        public T GetComponentInParent<T>()
        {
            return go != null ? go.GetComponentInParent<T>() : default(T);
        }

        internal virtual void EngineDisable()
        {
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Unity's Behaviour exposes a public enabled property; this class keeps only this internal
        /// flag, true by default.
        /// </summary>
        [SerializeField] internal bool enabledFlag = true;
    }
}
