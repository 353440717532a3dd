// Stand-in for the Unity engine, which can't be had here: the objects, components and coroutines that the scripts use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) ? (object)a == b : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original) {
            var t = ((GameObject)original).transform;
            return Instantiate(original, t.position, t.rotation);
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate((GameObject)original, position, rotation);
        /// <summary>
        /// The cast throws for a component here, whereas Unity's Destroy also removes a single
        /// component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
        public static void DestroyImmediate(Object obj) => Engine.Kill((GameObject)obj);
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
        /// <summary>
        /// This searches every object in Engine.objects, inactive ones included, unlike Unity,
        /// which skips inactive objects.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object => Engine.objects.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, woken;
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject") {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            bool was = activeInHierarchy;
            active = value;
            if (woken && was != activeInHierarchy) Engine.Toggle(this, value);
        }

        public T AddComponent<T>() where T : Component, new() {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        /// <summary>
        /// A plain field here. In Unity, changing enabled on a MonoBehaviour calls OnEnable or
        /// OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.Advance(c);
            return c;
        }
        public void StopAllCoroutines() => Engine.routines.RemoveAll(c => c.owner == this);
    }

    public sealed class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float until;
    }

    public sealed class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component {
        Vector3 local;
        Quaternion localRotation = Quaternion.identity;
        Transform _parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position {
            get => _parent == null ? local : _parent.position + _parent.rotation * local;
            set {
                // Unity refuses a position that is not a number
                if (!float.IsNaN(value.x)) local = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
            }
        }
        public Quaternion rotation {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }
        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public Transform parent {
            get => _parent;
            set {
                Vector3 p = position;
                Quaternion r = rotation;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
    }
}
