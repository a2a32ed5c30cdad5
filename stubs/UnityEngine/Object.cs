// Stand-in for the Unity engine: objects, components, the scene's hierarchy and the behaviours'
// frame calls. Nothing is drawn.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// A GameObject leaves the scene with its children; anything else has nothing to free.
        /// </summary>
        public static void Destroy(Object _obj)
        {
            GameObject g = _obj as GameObject;
            if (g == null) return;
            g.transform.parent = null;
            g.leave();
        }

        /// <summary>
        /// Copies a GameObject with its children and components, at the root of the scene.
        /// </summary>
        public static T Instantiate<T>(T _original) where T : Object
        {
            // Only a GameObject can be copied here; Unity also copies a component with its object.
            return (_original as GameObject).copy(null) as T;
        }
    }

    public class GameObject : Object
    {
        // every object of the current scene, children included
        internal static List<GameObject> scene = new List<GameObject>();

        internal List<Component> components = new List<Component>();
        bool active = true;
        public Transform transform { get; }

        public GameObject(string _name = "New Game Object")
        {
            name = _name;
            transform = new Transform { gameObject = this };
            scene.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool _value) { active = _value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return null;
        }

        /// <summary>
        /// Finds an active object by name, or by the end of its path ("telop/escape").
        /// </summary>
        public static GameObject Find(string _name)
        {
            string[] names = _name.Split('/');
            foreach (GameObject g in scene)
            {
                if (!g.activeInHierarchy) continue;
                Transform t = g.transform;
                int i = names.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == names[i]) { t = t.parent; i--; }
                if (i < 0) return g;
            }
            return null;
        }

        internal GameObject copy(Transform _parent)
        {
            GameObject g = new GameObject(name) { active = active };
            foreach (Component c in components)
            {
                Component k = c.copy();
                k.gameObject = g;
                g.components.Add(k);
            }
            g.transform.localPosition = transform.localPosition;
            g.transform.localScale = transform.localScale;
            g.transform.localRotation = transform.localRotation;
            g.transform.parent = _parent;
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.copy(g.transform);
            return g;
        }

        internal void leave()
        {
            scene.Remove(this);
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.leave();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// This is a shallow copy: fields that point into the copied hierarchy keep the originals,
        /// whereas Unity points them at the copies.
        /// </summary>
        internal virtual Component copy() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component
    {
        Transform up;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation;

        public Transform parent
        {
            get { return up; }
            set
            {
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
            }
        }

        /// <summary>
        /// The second argument is ignored here; Unity, given true, adjusts the local values so the
        /// world position stays.
        /// </summary>
        public void SetParent(Transform _parent, bool _worldPositionStays) { parent = _parent; }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int _index) { return children[_index]; }

        /// <summary>
        /// Finds a child by its path below this one, active or not.
        /// </summary>
        public Transform Find(string _path)
        {
            Transform t = this;
            foreach (string n in _path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == n);
                if (t == null) return null;
            }
            return t;
        }

        public void Rotate(float _x, float _y, float _z)
        {
            localRotation = Quaternion.Euler(
                localRotation.eulerAngles.x + _x,
                localRotation.eulerAngles.y + _y,
                localRotation.eulerAngles.z + _z);
        }
    }

    public class MonoBehaviour : Component
    {
        bool awoken;
        bool started;

        internal override Component copy()
        {
            MonoBehaviour m = (MonoBehaviour)base.copy();
            m.awoken = false;
            m.started = false;
            return m;
        }

        void call(string _method)
        {
            GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null)
                ?.Invoke(this, null);
        }

        bool live { get { return GameObject.scene.Contains(gameObject) && gameObject.activeInHierarchy; } }

        /// <summary>
        /// One frame of the player: Awake of every new behaviour, then Start, then Update.
        /// </summary>
        internal static void frame()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject g in GameObject.scene.ToArray())
                foreach (Component c in g.components)
                    if (c is MonoBehaviour m && m.live) all.Add(m);
            foreach (MonoBehaviour m in all)
                if (!m.awoken && m.live) { m.awoken = true; m.call("Awake"); }
            foreach (MonoBehaviour m in all)
                if (!m.started && m.live) { m.started = true; m.call("Start"); }
            foreach (MonoBehaviour m in all)
                if (m.started && m.live) m.call("Update");
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class SerializeField : System.Attribute
    {
    }

    public class CreateAssetMenuAttribute : System.Attribute
    {
        public string fileName;
        public string menuName;
    }
}
