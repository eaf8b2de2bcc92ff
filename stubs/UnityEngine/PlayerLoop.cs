// A plain stand-in for the Unity engine: the loaded scene and the frames the host runs over it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static bool loading;
        internal static string sceneToLoad;

        /// <summary>Set by Application.Quit: the host stops.</summary>
        public static bool QuitRequested { get; set; }

        public static bool SceneLoadPending => sceneToLoad != null;

        /// <summary>The scene's root objects, in order.</summary>
        public static IEnumerable<GameObject> Roots => SceneObjects().Where(o => o.transform.parent == null);

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(o => o.InScene).ToList();

        /// <summary>Keeps an object the host built as an asset: outside the scene, never updated.</summary>
        public static T KeepAsAsset<T>(T original) where T : Object
        {
            (original as GameObject ?? ((Component)(Object)original).gameObject).asset = true;
            return original;
        }

        /// <summary>Wakes every behaviour under the object that is active and has not woken yet.</summary>
        internal static void Awaken(GameObject root)
        {
            if (loading || !root.InScene)
            {
                return;
            }
            foreach (var behaviour in Behaviours(objects.Where(o => o.Root == root.Root && o.activeInHierarchy).ToList()))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Wake();
                }
            }
        }

        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> gameObjects) =>
            gameObjects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        public static void Frame(float deltaTime)
        {
            if (SceneLoadPending)
            {
                Load(sceneToLoad);
            }
            Time.deltaTime = deltaTime;
            var behaviours = Behaviours(SceneObjects().Where(o => o.activeInHierarchy)).Where(b => b.awoken).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                if (behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (var behaviour in behaviours)
            {
                if (behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Send("Update");
                }
            }
            foreach (var behaviour in behaviours)
            {
                foreach (var routine in behaviour.coroutines.ToList())
                {
                    if (!behaviour || !behaviour.gameObject.activeInHierarchy || !routine.MoveNext())
                    {
                        behaviour.coroutines.Remove(routine);
                    }
                }
            }
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (var obj in doomed.ToList())
            {
                if (obj is Component component)
                {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
                else if (obj is GameObject gameObject && !gameObject.destroyed)
                {
                    gameObject.transform.SetParent(null);
                    objects.Where(o => o.Root == gameObject).ToList().ForEach(Remove);
                }
            }
            doomed.Clear();
            Input.keysUp.Clear();
            Input.mouseButtonsUp.Clear();
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            objects.Remove(gameObject);
        }

        static void Load(string name)
        {
            sceneToLoad = null;
            objects.Where(o => !o.Root.kept).ToList().ForEach(Remove);
            loading = true;
            scenes[name]();
            loading = false;
            foreach (var behaviour in Behaviours(SceneObjects().Where(o => o.activeInHierarchy)))
            {
                behaviour.Wake();
            }
        }

        /// <summary>The window gained or lost focus.</summary>
        public static void Focus(bool focus)
        {
            Behaviours(SceneObjects().Where(o => o.activeInHierarchy)).ForEach(b => b.Send("OnApplicationFocus", focus));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host registers how each scene is built.</summary>
        public static void Register(string name, System.Action build) => PlayerLoop.scenes[name] = build;

        /// <summary>Loads at the start of the next frame, as Unity does.</summary>
        public static void LoadScene(string name) => PlayerLoop.sceneToLoad = name;
    }
}
