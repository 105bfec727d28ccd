// A plain stand-in for the Unity player loop and scene loading, for the start and the tests; not
// Unity itself.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>
        /// What makes each scene's objects, by scene name; the start fills it.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static string sceneName { get; private set; }
        public static bool quitRequested { get; internal set; }
        internal static string sceneToLoad;

        /// <summary>
        /// Drops the current scene's objects and makes the named scene.
        /// </summary>
        public static void Open(string name)
        {
            GameObject.scene.Clear();
            sceneName = name;
            scenes[name]();
        }

        /// <summary>
        /// Start on each behaviour on screen that has not started, then Update on each started one
        /// still on screen, in the order the objects were made; a scene load takes effect after.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, "Update");
            }
            if (sceneToLoad != null)
            {
                Open(sceneToLoad);
                sceneToLoad = null;
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in GameObject.scene.ToArray())
                foreach (Component component in gameObject.components)
                    if (component is MonoBehaviour behaviour)
                        behaviours.Add(behaviour);
            return behaviours;
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }
}
