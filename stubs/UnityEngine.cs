// Stand-in for the Unity engine: only the members the game's scripts call. Messages go to
// standard output; time, Invoke and coroutines are run by Engine (Engine.cs).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Only a GameObject can be passed here, and it is marked at once; Unity also takes
        /// components and removes the object only after the current frame's updates.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keepOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal bool destroyed;
        internal bool keepOnLoad;
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }

        public void Invoke(string methodName, float time)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Engine.Schedule(this, time, () => method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        /// <summary>
        /// Returns nothing here, unlike Unity's StartCoroutine, which returns a Coroutine handle
        /// for StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opening URL " + url);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // Like Unity's integer Range, the upper bound is left out.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Scenes are not written: only the objects not kept by DontDestroyOnLoad go.
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("Loading scene " + sceneName);
            Engine.Unload();
        }
    }
}
