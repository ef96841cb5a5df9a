// A plain stand-in for the Unity engine, not Unity itself: only the members that src/ calls and
// that example/ needs to do the engine's part. OpenURL prints the address; WWW makes real requests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Component
    {
    }

    public class Canvas : Component
    {
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    public class GameObject
    {
        // The one scene.
        static readonly List<GameObject> scene = new List<GameObject>();

        readonly string name;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            return scene.Find(o => o.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component component in components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                if (component is MonoBehaviour && method != null)
                {
                    received = true;
                    try
                    {
                        method.Invoke(component, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.Log(e.InnerException);
                    }
                }
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver");
            }
        }
    }

    public enum KeyCode
    {
        None, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9
    }

    public static class Input
    {
        // The key that the host says was released in this frame.
        public static KeyCode keyUp;

        public static bool GetKeyUp(KeyCode key)
        {
            return key == keyUp;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // Stands in for the system browser.
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        // Gets the address in the background and logs how it ended; errors are logged, not thrown.
        public WWW(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await client.GetAsync(url))
                    {
                        Debug.Log("WWW " + url + " " + (int)response.StatusCode);
                    }
                }
                catch (Exception e)
                {
                    Debug.Log("WWW " + url + " " + e.Message);
                }
            });
        }

        // Holds no native resources here; the request runs to its end.
        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
