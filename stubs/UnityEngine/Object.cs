// A stand-in for the Unity engine, which is not rebuilt here: the objects, components and assets that this project's
// parts, example and tests call, and no player loop. Positions and rotations are kept in world space.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private bool destroyed;

        public string name { get; set; }

        public HideFlags hideFlags { get; set; }

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        /// <summary>
        /// Marks the object destroyed at once in this stub, unlike Unity, which destroys it only
        /// after the current frame's update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                gameObject.GetComponents<Component>().ToList().ForEach(c => c.destroyed = true);
                while (gameObject.transform.childCount > 0)
                {
                    Destroy(gameObject.transform.GetChild(0).gameObject);
                }

                gameObject.transform.parent = null;
            }
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            this.AddComponent<Transform>();
        }

        public Transform transform => (Transform)this.components[0];

        public int layer { get; set; }

        public T AddComponent<T>() where T : Component => (T)this.AddComponent(typeof(T));

        /// <summary>
        /// No Awake or OnEnable runs on the new component in this stub, unlike Unity, which calls
        /// them during AddComponent on an active object; Awake has to be sent by hand.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            this.components.Add(component);
            return component;
        }

        public T[] GetComponents<T>() => this.components.OfType<T>().ToArray();

        /// <summary>
        /// Without options, a method that no script has is skipped silently in this stub, unlike
        /// Unity, whose default RequireReceiver logs an error when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.DontRequireReceiver)
        {
            foreach (var script in this.GetComponents<MonoBehaviour>())
            {
                var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => this.gameObject.transform;
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        private Vector3 worldPosition;
        private Quaternion worldRotation = Quaternion.identity;

        // Children keep their place beside a parent that moves or turns.
        public Vector3 position
        {
            get { return this.worldPosition; }
            set
            {
                this.children.ForEach(c => c.position += value - this.worldPosition);
                this.worldPosition = value;
            }
        }

        public Quaternion rotation
        {
            get { return this.worldRotation; }
            set
            {
                var turn = value * Quaternion.Inverse(this.worldRotation);
                this.children.ForEach(c =>
                {
                    c.position = this.worldPosition + turn * (c.position - this.worldPosition);
                    c.rotation = turn * c.rotation;
                });
                this.worldRotation = value;
            }
        }

        public Vector3 localPosition
        {
            set { this.position = this.parent ? this.parent.position + this.parent.rotation * value : value; }
        }

        public Vector3 forward => this.rotation * Vector3.forward;

        public int childCount => this.children.Count;

        public Transform parent
        {
            get { return this.parentTransform; }
            set
            {
                this.parentTransform?.children.Remove(this);
                this.parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => this.children[index];

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            this.rotation = this.rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; }

        public Vector3 center { get; set; }
    }

    public class MeshCollider : Collider
    {
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
    }

    public class Camera : Behaviour
    {
        private static readonly List<Camera> cameras = new List<Camera>();

        public Camera()
        {
            cameras.Add(this);
        }

        public static Camera[] allCameras => cameras.Where(c => c && c.enabled).ToArray();
    }

    public class Mesh : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public Vector4 GetVector(string name) => this.vectors.GetValueOrDefault(name);

        public void SetVector(string name, Vector4 value)
        {
            this.vectors[name] = value;
        }
    }
}
