// A plain stand-in for the Unity engine, which is not rebuilt here: objects, components and
// sprites, with only the members that the scripts and the start call.
using System.Collections.Generic;
using System.Linq;

using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything with a name: objects, components and assets such as sprites.
    /// </summary>
    public class Object
    {
        public string name;
    }

    /// <summary>
    /// An object of the loaded scene, holding its components; it belongs to the scene that is
    /// loading or loaded when it is made.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            SceneManager.Objects.Add(this);
        }

        public Transform transform { get; } = new Transform();

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }
    }

    /// <summary>
    /// A part of a game object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Place, tilt and scale of an object; there is no parenting, so the local position is the
    /// position.
    /// </summary>
    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }
    }

    /// <summary>
    /// A script; the player loop calls its Start, FixedUpdate, Update and On-action methods.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool Started;
    }

    /// <summary>
    /// Art is a blank placeholder: a sprite is only its name.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Color color = new Color(1.0f, 1.0f, 1.0f);
        public Sprite sprite;
    }
}
