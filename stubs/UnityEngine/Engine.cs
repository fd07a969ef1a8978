// A stand-in for the Unity engine, which is not rebuilt here: the engine's clock, settings, log, gizmos, attributes
// and flags that this project's parts, example and tests call. Gizmos are not drawn: each is printed as one line.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        public static float realtimeSinceStartup => (float)(DateTime.Now - Process.GetCurrentProcess().StartTime).TotalSeconds;
    }

    public static class Application
    {
        /// <summary>
        /// It is settable and false by default here. In Unity it is read-only and true inside the
        /// editor.
        /// </summary>
        public static bool isEditor { get; set; }

        public static bool isPlaying { get; set; } = true;
    }

    public static class Debug
    {
        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            Console.WriteLine($"Gizmos: wire sphere at {center}, radius {radius}, {color}");
        }
    }

    public class GUIStyle
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [Flags]
    public enum HideFlags
    {
        HideInHierarchy = 1,
        HideInInspector = 2
    }

    public enum SendMessageOptions
    {
        DontRequireReceiver = 1
    }
}
