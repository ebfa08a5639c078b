// Stand-in for Unity's UnityEngine object model (not the engine): objects, game objects, components,
// transforms with children, tags, Find and Destroy. It renders nothing; the frame loop that calls
// Start / Update / OnGUI lives in UnityEngine.Frames.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public bool destroyed;
        string object_name;

        public virtual string name { get { return object_name; } set { object_name = value; } }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool a_dead = a is null || a.destroyed, b_dead = b is null || b.destroyed;
            if (a_dead || b_dead) return a_dead && b_dead;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : false; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Destroys at once; the app marks what it removes, so nothing waits for the frame end.</summary>
        public static void Destroy(Object o)
        {
            if (o is null || o.destroyed) return;
            o.OnDestroyed();
        }

        public static void DestroyImmediate(Object o) { Destroy(o); }

        internal virtual void OnDestroyed() { destroyed = true; }
    }

    public class GameObject : Object
    {
        /// <summary>Every live object, in creation order.</summary>
        internal static readonly List<GameObject> all = new List<GameObject>();

        public string tag = "Untagged";
        bool active_self = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            all.Add(this);
        }

        public GameObject(string name, params Type[] types) : this(name)
        {
            foreach (Type t in types) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active_self; } }

        public bool activeInHierarchy
        {
            get { return active_self && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { active_self = value; }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.game_object = this;
            // A RectTransform takes the place of the plain Transform, as in Unity.
            if (c is Transform && components.Count > 0)
            {
                Transform old = transform;
                ((Transform)c).CopyFrom(old);
                components[0] = c;
            }
            else
            {
                components.Add(c);
            }
            Frames.Register(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        }

        public static GameObject Find(string name)
        {
            // Only whole names are compared; Unity's GameObject.Find also follows a path such as
            // "a/b", which here matches nothing unless some object's name is exactly that text.
            return all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that no live object carries gives null in this stub, whether or not it is
            // defined, whereas Unity throws for a tag not defined in the project.
            return all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            all.Remove(this);
            foreach (Transform child in transform.children.ToList()) Destroy(child.gameObject);
            if (!(transform.parent is null)) transform.parent.children.Remove(transform);
            foreach (Component c in components) c.destroyed = true;
        }
    }

    public class Component : Object
    {
        internal GameObject game_object;

        public GameObject gameObject { get { return game_object; } }
        public Transform transform { get { return game_object.transform; } }
        public override string name { get { return game_object.name; } set { game_object.name = value; } }
        public string tag { get { return game_object.tag; } set { game_object.tag = value; } }

        public Component GetComponent(Type type) { return game_object.GetComponent(type); }
        public Component GetComponent(string type) { return game_object.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return game_object.GetComponent<T>(); }

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            game_object.components.Remove(this);
        }
    }

    public class Transform : Component, System.Collections.IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Transform parent_transform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>World position; children follow their parent (no rotation or scale is applied).</summary>
        public Vector3 position
        {
            get { return parent_transform is null ? localPosition : parent_transform.position + localPosition; }
            set { localPosition = parent_transform is null ? value : value - parent_transform.position; }
        }

        public Transform parent
        {
            get { return parent_transform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform new_parent)
        {
            Vector3 world = position;
            if (!(parent_transform is null)) parent_transform.children.Remove(this);
            parent_transform = new_parent;
            if (!(new_parent is null)) new_parent.children.Add(this);
            position = world;
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Only direct children are searched, by exact name; Unity's Transform.Find also follows a
        /// path such as "a/b" down the hierarchy.
        /// </summary>
        public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }

        public System.Collections.IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localScale = other.localScale;
            parent_transform = other.parent_transform;
            children.AddRange(other.children);
            foreach (Transform c in children) c.parent_transform = this;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material own_material;

        /// <summary>Each renderer gets a material of its own on first use, as Unity's renderer.material does.</summary>
        public Material material
        {
            // Unity's renderer.material copies the shared material, whereas here the first read
            // makes a new white material named Default.
            get { return own_material ?? (own_material = new Material("Default")); }
            set { own_material = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
    }

    public class Texture : Object { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 16;

        /// <summary>The Camera of the first active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                // Unity's Camera.main takes only an enabled camera; this stub ignores the enabled
                // flag.
                GameObject g = GameObject.FindWithTag("MainCamera");
                return g ? g.GetComponent<Camera>() : null;
            }
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}
