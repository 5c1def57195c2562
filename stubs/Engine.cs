// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with Unity's life cycle as Host runs it. No rendering or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>
        /// A destroyed object counts as null, as in Unity.
        /// </summary>
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public override string ToString() => name;

        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);
        public static void DestroyObject(Object obj) => Host.Destroy(obj, 0f);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keep = true;
        }

        /// <summary>
        /// Active objects only, in creation order.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        /// <summary>
        /// Objects kept by DontDestroyOnLoad belong to no loaded scene (build index -1).
        /// </summary>
        public Scene scene => keep ? new Scene { name = "DontDestroyOnLoad", buildIndex = -1 } : SceneManager.GetActiveScene();
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && transform != null && activeInHierarchy && !Host.building)
            {
                Host.Activate(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component[] GetComponents() => components.ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            void Walk(GameObject go)
            {
                if (!includeInactive && !go.activeInHierarchy) return;
                found.AddRange(go.components.OfType<T>());
                foreach (var child in go.transform.children.ToArray()) Walk(child.gameObject);
            }
            Walk(this);
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!Host.building && was != activeInHierarchy) Host.Propagate(this, value);
        }

        public bool CompareTag(string value) => tag == value;

        /// <summary>
        /// Calls the named method, private too, on every component of this object; the argument is
        /// converted to the parameter's type.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToArray()) Host.Call(component, methodName, value, true);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public bool CompareTag(string value) => gameObject.CompareTag(value);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour behaviour)
                {
                    if (value) Host.Activate(behaviour);
                    else Host.Deactivate(behaviour);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledCalled, started;
        internal readonly List<Host.Routine> routines = new List<Host.Routine>();

        /// <summary>
        /// Runs to the first yield now; stopped when this object is deactivated.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // On an inactive object this stub starts nothing and reports nothing, whereas Unity
            // logs an error.
            if (!gameObject.activeInHierarchy) return;
            var running = new Host.Routine { enumerator = routine, frame = Host.frameCount };
            routines.Add(running);
            Host.Step(this, running);
        }

        public void StopAllCoroutines() => routines.Clear();

        /// <summary>
        /// Calls the parameterless method of that name after the given scaled time, even on an
        /// inactive object.
        /// </summary>
        public void Invoke(string methodName, float time) =>
            Host.invokes.Add((Time.time + time, this, methodName));
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Vector3 angles;

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float angle) => (angle % 360f + 360f) % 360f;

        /// <summary>
        /// Plain world position: the parent's plus the local one, no rotation or scale.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform newParent)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Transform root => parentTransform is null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void DetachChildren()
        {
            foreach (var child in children.ToArray()) child.SetParent(null);
        }

        /// <summary>
        /// Adds the angles component by component, which matches Unity only for turns about a
        /// single axis. Unity composes the rotation in local space.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            eulerAngles = angles + new Vector3(xAngle, yAngle, zAngle);

        /// <summary>
        /// Only subtracts the world position, whereas Unity also undoes rotation and scale. For
        /// example, a point at (3,0,0) seen from a transform at (1,0,0) gives (2,0,0) here whatever
        /// the transform's rotation.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point) => point - position;

        /// <summary>
        /// Built from position and local scale with no rotation, whereas Unity uses the full world
        /// rotation and scale of the hierarchy.
        /// </summary>
        public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, localScale);

        /// <summary>
        /// Turns about the vertical axis only, so the forward direction points at the target.
        /// </summary>
        public void LookAt(Transform target)
        {
            var offset = target.position - position;
            // An offset of (1,0,1) gives Atan2(1,1), that is 45 degrees of yaw. Unity would also
            // pitch toward a target above or below, but here x and z stay 0.
            eulerAngles = new Vector3(0, (float)(Math.Atan2(offset.x, offset.z) * 180 / Math.PI), 0);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    /// <summary>
    /// The header, minimum and maximum arguments are discarded, whereas Unity keeps them in public
    /// fields on these attributes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
