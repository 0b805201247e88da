// Stand-in for Unity's runtime statics: Time, Input, Application, Screen, Random, Debug,
// SystemInfo and LayerMask, plus the attributes the scripts carry. The host sets the input.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>Seconds of the last frame, scaled by timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>Scaled seconds since the run began.</summary>
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public struct Touch
    {
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        public static Vector3 acceleration;
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly bool[] mouseButtons = new bool[3];
        public static float mouseX;

        public static bool GetMouseButton(int button) { return mouseButtons[button]; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Any axis name other than "Mouse X" gives 0 here, whereas Unity throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse X" ? mouseX : 0f; }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get; internal set; } = string.Empty;

        /// <summary>The level loads at the end of the frame, as in Unity.</summary>
        public static void LoadLevel(string name) { Host.RequestLevel(name); }
    }

    public static class Screen
    {
        public static int width = 1280;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The int form excludes max.</summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        /// <summary>
        /// NextDouble never reaches 1, so max is never returned, whereas Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class SystemInfo
    {
        /// <summary>A stable id for this machine.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player" };

        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : string.Empty; }
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class HideInInspector : Attribute
    {
    }
}
