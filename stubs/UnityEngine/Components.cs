// Stand-in for the Unity engine, which can't be had here: the components and assets that the scripts use. They keep
// what they are given; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Collider : Component {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>A sphere around the transform's position.</summary>
        public float radius = 0.5f;
    }

    public class Collision {
        public Collider collider;
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public class Material : Object {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
        public void SetColor(string name, Color value) => colors[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : new Vector2(0f, 0f);
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    }

    public class Renderer : Component {
        /// <summary>
        /// A plain shared field here, whereas Unity's Renderer.material hands back an instanced
        /// copy of the material on first access.
        /// </summary>
        public Material material = new Material();
    }

    public class Mesh : Object {
        public Vector3[] vertices = new Vector3[0];
    }

    public class MeshFilter : Component {
        public Mesh mesh = new Mesh();
    }

    public class Animator : Behaviour {
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class ParticleSystem : Component {
        public int particleCount;
        public void Emit(int count) => particleCount += count;
    }

    public class AudioClip : Object {
        public float length;
    }

    /// <summary>Plays its clip for the clip's length, in real time.</summary>
    public class AudioSource : Behaviour {
        public AudioClip clip;
        float end;
        public bool isPlaying => Time.realtime < end;
        public void Play() => end = Time.realtime + clip.length;
    }

    public class TextAsset : Object {
        public string text { get; internal set; }
    }

    public class AsyncOperation {
        /// <summary>
        /// Always true in this stub; in Unity it is true only once the operation has finished.
        /// </summary>
        public bool isDone => true;
    }

    public enum SystemLanguage { English = 10, Russian = 30, Unknown = 42 }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute {
        public readonly string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute {
        /// <summary>
        /// The bounds are ignored here, while Unity's RangeAttribute keeps them as its min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.Events {
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0> {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void RemoveListener(UnityAction<T0> call) => calls -= call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.UI {
    using UnityEngine.Events;

    public class Image : Behaviour {
        public Color color = Color.white;
    }

    public class Text : Behaviour {
        public string text;
    }

    public class Slider : Behaviour {
        public float value;
    }

    public class Toggle : Behaviour {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn {
            get => on;
            set {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
