// A plain stand-in for the Unity engine, which is not rebuilt here: the player loop that calls the
// scripts each frame and hands them input, the frame time and the log.
using System;
using System.Linq;
using System.Reflection;

using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The length of the frame being run, in seconds.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Runs the loaded scene: each frame calls Start once on every script of an active object that
    /// has not started, then FixedUpdate, the physics step and Update; Send delivers an input
    /// action as the engine's input component does.
    /// </summary>
    public static class PlayerLoop
    {
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            // Each pass walks a copy, since Start may add components and a script may load a scene.
            foreach (var behaviour in Active<MonoBehaviour>().Where(b => !b.Started))
            {
                behaviour.Started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in Active<MonoBehaviour>())
            {
                Call(behaviour, "FixedUpdate");
            }
            foreach (var body in Active<Rigidbody2D>())
            {
                body.Step(deltaTime);
            }
            foreach (var behaviour in Active<MonoBehaviour>())
            {
                Call(behaviour, "Update");
            }
        }

        /// <summary>
        /// Calls On<paramref name="action"/>() or On<paramref name="action"/>(InputValue) on every
        /// script of an active object that has it; value is what the InputValue holds.
        /// </summary>
        public static void Send(string action, object value = null)
        {
            foreach (var behaviour in Active<MonoBehaviour>())
            {
                var method = Find(behaviour, "On" + action);
                if (method != null)
                {
                    var arguments = method.GetParameters().Length == 0 ? null : new object[] { new InputValue(value) };
                    method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                }
            }
        }

        internal static T[] Active<T>()
        {
            return SceneManager.Objects.Where(o => o.activeSelf).SelectMany(o => o.Components.OfType<T>()).ToArray();
        }

        private static MethodInfo Find(MonoBehaviour behaviour, string name)
        {
            return behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        private static void Call(MonoBehaviour behaviour, string name)
        {
            Find(behaviour, name)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
