// Stand-in for the Unity engine: the player loop that the host runs, game time, coroutines and
// scene loading.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>What the engine does each frame; the host calls Run.</summary>
    public static class PlayerLoop
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float due;
        }

        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();

        /// <summary>Runs frames of Time.deltaTime for the given game time.</summary>
        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0; frame--)
            {
                Each(script =>
                {
                    Awake(script);
                    if (!script.started)
                    {
                        script.started = true;
                        script.Message("Start");
                    }
                });
                Each(script => script.Message("FixedUpdate"));
                Each(script => script.Message("Update"));
                Time.time += Time.deltaTime;
                foreach (Routine routine in routines.ToArray())
                {
                    if (routine.due <= Time.time)
                    {
                        routines.Remove(routine);
                        Step(routine);
                    }
                }
                doomed.ForEach(go => go.Remove());
                doomed.Clear();
            }
        }

        static void Each(Action<MonoBehaviour> message)
        {
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                foreach (Component component in go.components.ToArray())
                {
                    if (component is MonoBehaviour script && script && go.activeInHierarchy)
                    {
                        message(script);
                    }
                }
            }
        }

        internal static void Awake(MonoBehaviour script)
        {
            if (script != null && !script.awoken)
            {
                script.awoken = true;
                script.Message("Awake");
            }
        }

        /// <summary>Runs the routine to its next yield, unless its object is gone.</summary>
        internal static void Step(Routine routine)
        {
            if (routine.owner && routine.body.MoveNext())
            {
                WaitForSeconds wait = routine.body.Current as WaitForSeconds;
                routine.due = Time.time + (wait == null ? 0 : wait.seconds);
                routines.Add(routine);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return 0.02f; } }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Removes every object not kept by DontDestroyOnLoad; the caller builds the scene.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                if (!go.Kept)
                {
                    go.Remove();
                }
            }
            Application.loadedLevelName = sceneName;
        }
    }
}
