// Stand-in for Unity's GameObject, MonoBehaviour, GUI and Rect, with the host's frame: Host.RunFrame
// calls OnGUI of each live MonoBehaviour, and GUI writes what it draws to the console.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// An object in the scene that holds behaviours.
    /// </summary>
    public class GameObject : Object
    {
        public string name { get; set; }

        public GameObject(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Adds a new behaviour of type T to this object; it takes part in the next frame.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T behaviour = new T();
            behaviour.gameObject = this;
            MonoBehaviour.live.Add(behaviour);
            return behaviour;
        }
    }

    /// <summary>
    /// A behaviour on a GameObject.
    /// </summary>
    public class MonoBehaviour : Object
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();

        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// The host's loop.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Runs one frame: OnGUI of each live behaviour.
        /// </summary>
        public static void RunFrame()
        {
            foreach (MonoBehaviour behaviour in MonoBehaviour.live.ToArray())
            {
                MethodInfo onGui = behaviour.GetType().GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (onGui != null)
                {
                    onGui.Invoke(behaviour, null);
                }
            }
        }
    }

    /// <summary>
    /// A rectangle on the screen.
    /// </summary>
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return string.Format("(x:{0}, y:{1}, width:{2}, height:{3})", x, y, width, height);
        }
    }

    /// <summary>
    /// Immediate-mode drawing, written to the console.
    /// </summary>
    public static class GUI
    {
        public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public static void Box(Rect position, string text)
        {
            Console.Out.WriteLine("GUI.Box {0} {1}: {2}", position, color, text);
        }

        /// <summary>
        /// Draws a button; no one clicks on this host, so it gives false.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            Console.Out.WriteLine("GUI.Button {0} {1}: {2}", position, color, text);
            return false;
        }
    }
}
