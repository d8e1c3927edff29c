// Stand-in for Unity's AndroidJavaClass: the Java class is found by its full name among the
// stand-in's classes (the device's native side in NativeBridge.cs), and its static method called.
using System;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A Java class on the device.
    /// </summary>
    public class AndroidJavaClass : IDisposable
    {
        private readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className);
            if (type == null)
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
        }

        /// <summary>
        /// Calls the class's static method and gives its answer.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);
        }

        public void Dispose()
        {
        }
    }
}
