// Stand-in for the Unity engine: objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;
        [NonSerialized] internal bool destroyed;

        // Unity's fake null: a destroyed object equals null.
        public static bool operator ==(Object a, Object b) {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj) {
            Engine.destroyQueue.Add(obj);
        }

        /// <summary>
        /// Unity also accepts a component here and keeps its GameObject, but this stub casts to
        /// GameObject, so passing a component throws InvalidCastException.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) {
            ((GameObject)target).keep = true;
        }

        /// <summary>
        /// Unity can also clone a component and return the clone's matching component, but this
        /// stub casts to GameObject, so only GameObjects can be cloned.
        /// </summary>
        public static Object Instantiate(Object original) {
            GameObject source = (GameObject)original;
            return Instantiate(source, source.transform.position, source.transform.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            GameObject clone = Engine.Clone((GameObject)original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Awaken(clone);
            return clone;
        }

        public static T[] FindObjectsOfType<T>() {
            return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        public static T FindObjectOfType<T>() {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool prefab;
        internal bool keep;

        public GameObject(string name) {
            this.name = name;
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf {
            get { return active; }
        }

        public bool activeInHierarchy {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            active = value;
            Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            Attach(component);
            Engine.Awaken(this);
            return component;
        }

        internal void Attach(Component component) {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive) {
            if (!includeInactive && !activeInHierarchy)
                return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
                child.gameObject.Collect(found, includeInactive);
        }
    }

    public class Component : Object {
        [NonSerialized] public GameObject gameObject;

        public Transform transform {
            get { return gameObject.transform; }
        }

        public string tag {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>() {
            for (Transform t = transform; t != null; t = t.parent) {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Transform parent {
            get { return parentTransform; }
            // Unity's parent setter keeps the world position, rotation and scale by adjusting the
            // local values, but this stub keeps the local values, so the world pose moves with the
            // new parent.
            set {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        public Vector3 lossyScale {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 position {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set {
                if (parent == null) {
                    localPosition = value;
                } else {
                    Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                    Vector3 scale = parent.lossyScale;
                    localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
                }
            }
        }

        public Quaternion rotation {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public int childCount {
            get { return children.Count; }
        }

        public Vector3 TransformPoint(Vector3 point) {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Transform GetChild(int index) {
            return children[index];
        }

        /// <summary>
        /// Unity's Find also takes a path such as "a/b" and searches below the direct children, but
        /// this stub matches only a direct child's exact name.
        /// </summary>
        public Transform Find(string childName) {
            return children.FirstOrDefault(child => child.gameObject.name == childName);
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public void StartCoroutine(IEnumerator routine) {
            Engine.StartCoroutine(this, routine);
        }
    }

    public sealed class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequireComponent : Attribute {
        /// <summary>
        /// Unity adds the required component when this component is added, but this stub ignores
        /// the type.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute {
        public RangeAttribute(float min, float max) { }
    }
}
