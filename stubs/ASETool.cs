// Stand-in for ASETool, the maker's helper library, which is not published: the logger, the
// singleton holder and the registration attribute that the plug-in uses.
using System;
using UnityEngine;

namespace ASETool
{
    /// <summary>
    /// Logger; the colour is ignored
    /// </summary>
    public static class ColoredLogger
    {
        public static void LogDebug(Color color, string format, params object[] args)
        {
            Console.Out.WriteLine(format, args);
        }

        public static void LogError(Color color, string format, params object[] args)
        {
            Console.Error.WriteLine(format, args);
        }
    }

    /// <summary>
    /// One lazily made instance of T per type
    /// </summary>
    public static class Singleton<T> where T : new()
    {
        static readonly Lazy<T> instance = new Lazy<T>(() => new T());

        public static T Instance => instance.Value;
    }

    /// <summary>
    /// Marks a class for the container: Singleton = true gives one shared instance, false a new
    /// one at each resolve
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
        public bool Singleton { get; set; }
    }
}
