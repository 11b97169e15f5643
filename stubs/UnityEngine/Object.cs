// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): the engine can't be had here. Objects live in one process-wide scene;
// Instantiate copies a GameObject with its children and components (serialized fields,
// references inside the copied hierarchy remapped), and the engine messages (Awake, OnEnable,
// Start, Update, LateUpdate, OnDisable, OnDestroy) are sent as Unity sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum FindObjectsSortMode { None }

    public class Object
    {
        private static int _nextId;
        internal static readonly List<Object> Live = new List<Object>();
        private readonly int _id = System.Threading.Interlocked.Increment(ref _nextId);
        internal bool destroyed;
        private string _name = "";

        public Object()
        {
            Live.Add(this);
        }

        public virtual string name
        {
            get => _name;
            set => _name = value ?? "";
        }

        public int GetInstanceID() => _id;

        public override int GetHashCode() => _id;

        public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && destroyed);

        public override string ToString() => name + " (" + GetType().Name + ")";

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public static T Instantiate<T>(T original) where T : Object => (T)CloneObject(original, null, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)CloneObject(original, parent, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)CloneObject(original, null, position, rotation);

        private static Object CloneObject(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                SerializedCopy.CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            GameObject clone = GameObject.CloneHierarchy(source, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    SerializedCopy.CopyFields(from, pair.Value, map);
            clone.name = source.name + "(Clone)";
            clone.transform.SetParent(parent, false);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            clone.transform.localScale = source.transform.localScale;
            if (clone.IsLive) clone.SendActivation();
            if (original is Component c) return map[c];
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Destruction happens at once, with OnDisable and OnDestroy sent before the call
            // returns; Unity defers Destroy until after the current Update loop, so there the
            // object stays usable until then.
            DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);

        /// <summary>
        /// allowDestroyingAssets is ignored, and prefab assets are destroyed like scene objects;
        /// Unity refuses to destroy an asset unless that flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            // A Transform passed here destroys its whole GameObject; Unity refuses to destroy a
            // Transform component and logs an error instead.
            if (obj is GameObject go) go.DestroyHierarchy();
            else if (obj is Transform t) t.gameObject.DestroyHierarchy();
            else if (obj is Component c) c.DestroyComponent();
            else obj.MarkDestroyed();
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            Live.Remove(this);
        }

        /// <summary>
        /// This is empty: there is one scene and no scene loading here; Unity moves the object into
        /// a scene kept across loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object =>
            Live.OfType<T>().Where(IsLiveInScene).ToArray();

        public static T FindAnyObjectByType<T>() where T : Object => Live.OfType<T>().FirstOrDefault(IsLiveInScene);

        internal static bool IsLiveInScene(Object o)
        {
            if (o is GameObject g) return g.IsLive;
            if (o is Component c) return c.gameObject.IsLive;
            return true;
        }
    }

    /// <summary>Unity's serialization rules for Instantiate: public or [SerializeField] fields of
    /// serializable types are deep-copied, Object references are remapped into the copy.</summary>
    internal static class SerializedCopy
    {
        public static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        public static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }

            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }

            if (t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = t.IsValueType ? Activator.CreateInstance(t) : Activator.CreateInstance(t, true);
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || (!t.IsValueType && !IsSerialized(f))) continue;
                    f.SetValue(copy, CopyValue(f.GetValue(value), map));
                }

                return copy;
            }

            // Any other reference type, such as a Dictionary or a class without [Serializable], is
            // returned as is, so the copy shares that instance with the original; Unity does not
            // serialize such fields, and its copy keeps the value its own constructor gave.
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool _activeSelf = true;
        internal bool assetRoot;

        /// <summary>Part of a prefab asset: it never awakens and is not in the scene.</summary>
        internal bool IsAsset => transform.root.gameObject.assetRoot;

        /// <summary>Active in the scene (not an asset), so its components get engine messages.</summary>
        internal bool IsLive => activeInHierarchy && !IsAsset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObjectRef = this });
        }

        public Transform transform => (Transform)components[0];

        public int layer { get; set; }

        public Scene scene => new Scene(!destroyed && !IsAsset);

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => !destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool wasLive = IsLive;
            _activeSelf = value;
            if (!wasLive && IsLive) SendActivation();
            else if (wasLive && !IsLive) SendDeactivation();
        }

        internal void SendActivation()
        {
            var all = SelfAndDescendants().Where(g => g.IsLive).SelectMany(g => g.components).ToList();
            foreach (var c in all.OrderBy(DefaultExecutionOrder.Of))
                if (!c.destroyed && c.gameObject.IsLive) c.OnBecameActive();
        }

        private void SendDeactivation()
        {
            foreach (var go in SelfAndDescendants().ToList())
                foreach (var c in go.components.ToList())
                    if (c is Behaviour b && b.enabled && b.awoken) PlayerLoop.Send(b, "OnDisable");
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var go in child.gameObject.SelfAndDescendants())
                    yield return go;
        }

        internal static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { _activeSelf = source._activeSelf, layer = source.layer };
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (var component in source.components)
            {
                if (component is Transform) continue;
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.gameObjectRef = clone;
                copy.name = clone.name;
                if (component is Behaviour b) ((Behaviour)copy).enabledField = b.enabledField;
                clone.components.Add(copy);
                map[component] = copy;
            }

            foreach (var child in source.transform.children)
            {
                var childClone = CloneHierarchy(child.gameObject, map);
                childClone.transform.SetParent(clone.transform, false);
            }

            return clone;
        }

        internal void DestroyHierarchy()
        {
            if (destroyed) return;
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyHierarchy();
            bool active = IsLive;
            foreach (var c in components.ToList())
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (active && b.enabled) PlayerLoop.Send(b, "OnDisable");
                    PlayerLoop.Send(b, "OnDestroy");
                }

                c.MarkDestroyed();
            }

            transform.SetParent(null, false);
            MarkDestroyed();
        }

        public Component AddComponent(Type type)
        {
            if (destroyed) throw new InvalidOperationException("AddComponent on a destroyed GameObject");
            if (type.IsDefined(typeof(DisallowMultipleComponent), true) && GetComponent(type) != null)
                return null;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = this;
            c.name = name;
            components.Add(c);
            if (IsLive) c.OnBecameActive();
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            SelfAndDescendants().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);

        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }

            return default;
        }

        /// <summary>
        /// This matches the whole name only; Unity's GameObject.Find also accepts a path with '/'
        /// separators and walks it down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Live.OfType<GameObject>().FirstOrDefault(g => g.name == name && g.IsLive);
    }

    /// <summary>Prefab assets: the host builds a world's prefabs under an asset root. Assets are
    /// active but not in the scene: they never awaken, and scene searches and physics skip them;
    /// their Instantiate copies are scene objects.</summary>
    public static class PrefabAssets
    {
        public static GameObject CreateRoot(string name) => new GameObject(name) { assetRoot = true };
    }

    public struct Scene
    {
        private readonly bool _valid;

        public Scene(bool valid)
        {
            _valid = valid;
        }

        public bool IsValid() => _valid;

        public bool isLoaded => _valid;
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;

        public GameObject gameObject => gameObjectRef;

        public Transform transform => gameObjectRef?.transform;

        public override string name
        {
            get => gameObjectRef != null ? gameObjectRef.name : base.name;
            set
            {
                if (gameObjectRef != null) gameObjectRef.name = value;
                else base.name = value;
            }
        }

        internal virtual void OnBecameActive()
        {
        }

        internal virtual void DestroyComponent()
        {
            gameObjectRef.components.Remove(this);
            MarkDestroyed();
        }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T GetComponentInParent<T>(bool includeInactive) => gameObject.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        internal bool awoken;

        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (!awoken || gameObject == null || !gameObject.IsLive) return;
                PlayerLoop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => !destroyed && enabledField && gameObject != null && gameObject.IsLive;

        internal override void OnBecameActive()
        {
            if (!awoken)
            {
                awoken = true;
                PlayerLoop.Send(this, "Awake");
                if (destroyed) return;
                PlayerLoop.Register(this);
            }

            if (enabledField && !destroyed) PlayerLoop.Send(this, "OnEnable");
        }

        internal override void DestroyComponent()
        {
            if (awoken)
            {
                if (isActiveAndEnabled) PlayerLoop.Send(this, "OnDisable");
                PlayerLoop.Send(this, "OnDestroy");
            }

            base.DestroyComponent();
        }
    }

    public class MonoBehaviour : Behaviour
    {

        public void InvokeRepeating(string methodName, float time, float repeatRate) => PlayerLoop.AddInvoke(this, methodName, time, repeatRate);

        public void CancelInvoke(string methodName) => PlayerLoop.CancelInvoke(this, methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            // Only Awake is sent; Unity also sends OnEnable to a newly created ScriptableObject.
            PlayerLoop.Send(so, "Awake");
            return so;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        public Transform root => _parent == null ? this : _parent.root;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// A root always reports 0; Unity gives a root its position among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => _parent == null ? 0 : _parent.children.IndexOf(this);

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t._parent)
                if (ReferenceEquals(t, other)) return true;
            return false;
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (ReferenceEquals(newParent, _parent)) return;
            Vector3 world = position;
            Quaternion worldRot = rotation;
            bool wasLive = gameObject != null && gameObject.IsLive;
            _parent?.children.Remove(this);
            _parent = newParent;
            _parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                rotation = worldRot;
            }

            // Only a step into the scene is handled: reparenting a live object under an inactive
            // parent or an asset root sends no OnDisable, which Unity would send.
            if (!wasLive && gameObject != null && gameObject.IsLive) gameObject.SendActivation();
        }

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition);
            set
            {
                if (_parent == null) localPosition = value;
                else
                {
                    Vector3 rel = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
                    Vector3 s = _parent.lossyScale;
                    localPosition = new Vector3(s.x == 0 ? 0 : rel.x / s.x, s.y == 0 ? 0 : rel.y / s.y, s.z == 0 ? 0 : rel.z / s.z);
                }
            }
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 forward => rotation * Vector3.forward;

        public Transform Find(string n)
        {
            string[] parts = n.Split('/');
            Transform current = this;
            foreach (var part in parts)
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null) return null;
            }

            return current;
        }
    }

    /// <summary>Components with a lower order get their Awake/OnEnable first.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }

        public int order { get; }

        internal static int Of(Component c) =>
            ((DefaultExecutionOrder)GetCustomAttribute(c.GetType(), typeof(DefaultExecutionOrder), true))?.order ?? 0;
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped; Unity keeps it in the attribute's header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }
}
