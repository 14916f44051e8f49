// A plain stand-in for the Unity engine, which is not rebuilt here: its tilemap, text, input and
// scene modules, with only the members that the scripts and the start call.
using System;
using System.Collections.Generic;

using UnityEngine;

namespace UnityEngine.Tilemaps
{
    /// <summary>
    /// Marks the object that carries the wall colliders; tiles themselves are not drawn.
    /// </summary>
    public class Tilemap : Component
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// The value an input action carries to an On-action method.
    /// </summary>
    public class InputValue
    {
        private readonly object _value;

        internal InputValue(object value)
        {
            _value = value;
        }

        public T Get<T>()
        {
            return (T)_value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build settings: each scene the game can load, by name, with what makes its objects.
        /// </summary>
        public static readonly Dictionary<string, Action> BuildSettings = new Dictionary<string, Action>();

        internal static readonly List<GameObject> Objects = new List<GameObject>();

        public static string ActiveSceneName { get; private set; }

        /// <summary>
        /// The objects of the scene before go, and the named scene's objects are made.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!BuildSettings.TryGetValue(sceneName, out var makeObjects))
            {
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build settings.");
            }
            Objects.Clear();
            ActiveSceneName = sceneName;
            makeObjects();
        }
    }
}
