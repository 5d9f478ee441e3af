// Stand-in for the Unity engine (not the engine itself): objects, components and the behaviour
// base class, with only the members that the scripts in src/ and the host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal virtual bool Dead => false;

        /// <summary>As in the engine, a destroyed object compares equal to null and tests false.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.Dead, bNull = ReferenceEquals(b, null) || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies a live or prefab object with its children; the copy is woken at once.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = Engine.Copy(original, null);
            Engine.Wake(copy);
            return copy;
        }
        /// <summary>Takes effect at the end of the frame, or t seconds of game time later.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy((obj as Component)?.gameObject ?? (GameObject)obj, t);
        public static void DestroyImmediate(Object obj) => Engine.Remove((GameObject)obj);
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keptOnLoad = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        internal bool live, destroyed, keptOnLoad;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        /// <summary>Joins the running scene, unless it is made through Engine.Prefab.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Add(this);
        }

        internal override bool Dead => destroyed;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() where T : class =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        /// <summary>In a running scene the component's Awake is called at once; in a scene being
        /// laid out, once the layout is done.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (live && !Engine.loading) Engine.Wake(this);
            return c;
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && !o.destroyed && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Dead => gameObject.destroyed;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        internal virtual Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    /// <summary>2D only: a position and a turn about z, relative to the parent.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        internal float localAngle;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting it keeps the world position and turn, as the engine does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                float a = angle;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                angle = a;
            }
        }
        internal float angle
        {
            get => parentTransform == null ? localAngle : parentTransform.angle + localAngle;
            set => localAngle = parentTransform == null ? value : value - parentTransform.angle;
        }
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Turn(localPosition, parentTransform.angle);
            set => localPosition = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.angle);
        }
        public Vector3 up
        {
            get => Turn(Vector3.up, angle);
            set => angle = (float)(System.Math.Atan2(-value.x, value.y) * 180 / System.Math.PI);
        }
        public Vector3 right => Turn(new Vector3(1, 0, 0), angle);
        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z) => position += Turn(new Vector3(x, y, z), angle);

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * System.Math.PI / 180, c = System.Math.Cos(r), s = System.Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the named method after time seconds of game time.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Call(this, methodName, Time.time + time));
        public void CancelInvoke() => Engine.invokes.RemoveAll(c => c.owner == this);
        /// <summary>Runs the routine up to its first yield now, the rest in later frames.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        internal override Component CopyTo(GameObject owner)
        {
            var c = (MonoBehaviour)base.CopyTo(owner);
            c.awoken = c.started = false;
            return c;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        /// <summary>Waits on game time, which stands still while Time.timeScale is 0.</summary>
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        /// <summary>Waits on unscaled time: Engine.FrameTime a frame, whatever Time.timeScale is.</summary>
        public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
    }

    /// <summary>Missing art: a blank placeholder that carries its name.</summary>
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        /// <summary>Any sprite asked for by name is a blank placeholder of that name.</summary>
        public static Object Load(string path, System.Type systemTypeInstance)
        {
            if (systemTypeInstance != typeof(Sprite)) return null;
            if (!sprites.TryGetValue(path, out Sprite s)) sprites[path] = s = new Sprite { name = path };
            return s;
        }
    }

    /// <summary>No sound device: the last clip played is only kept.</summary>
    public class AudioSource : Behaviour
    {
        internal AudioClip lastClip;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => lastClip = clip;
    }

    /// <summary>No renderer: the parameters it is told are only kept.</summary>
    public class Animator : Behaviour
    {
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        internal override Component CopyTo(GameObject owner)
        {
            var c = (Animator)base.CopyTo(owner);
            c.parameters = new Dictionary<string, object>(parameters);
            return c;
        }
    }

    /// <summary>No renderer: it keeps what it shows and whether Camera.main saw it last frame.</summary>
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public bool flipX, flipY;
        internal bool visible;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;
        /// <summary>The camera of the first active object tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }
}
