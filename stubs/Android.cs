// Stand-in for Unity's Android bridge and the game's Android activity. GetStatic("currentActivity")
// gives the activity. Its `order` is billing: each order is recorded and printed and answered
// unpaid, so nothing is ever granted by it. Other calls answer from android.settings beside this
// assembly (the channel and publisher switches); void calls are recorded and printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject(AndroidActivity.ClassName);
            }
            throw new InvalidOperationException(className + " has no static " + fieldName);
        }

        public void Call(string methodName, params object[] args) { AndroidActivity.Call(methodName, args); }

        public T Call<T>(string methodName, params object[] args) { return AndroidActivity.Answer<T>(methodName); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidActivity
    {
        internal const string ClassName = "activity";
        static Dictionary<string, string> settings;

        /// <summary>Each billing order's arguments, joined by spaces; every one answered unpaid.</summary>
        public static readonly List<string> Orders = new List<string>();
        /// <summary>Every other void call, as "name args".</summary>
        public static readonly List<string> Calls = new List<string>();

        /// <summary>The answers, loaded from android.settings ("name=value" lines).</summary>
        public static Dictionary<string, string> Settings
        {
            get
            {
                if (settings == null)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "android.settings");
                    settings = File.ReadAllLines(file).Where(l => l.Contains('=') && !l.StartsWith("#"))
                        .ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
                }
                return settings;
            }
        }

        /// <summary>Reloads the settings file, dropping what a test changed, and clears the records.</summary>
        public static void Reset()
        {
            settings = null;
            Orders.Clear();
            Calls.Clear();
        }

        internal static void Call(string methodName, object[] args)
        {
            string line = string.Join(" ", args.Select(a => Convert.ToString(a)));
            if (methodName == "order")
            {
                Orders.Add(line);
                Console.WriteLine("[billing] order " + line + ": unpaid");
            }
            else
            {
                Calls.Add((methodName + " " + line).Trim());
                Console.WriteLine("[activity] " + methodName + " " + line);
            }
        }

        internal static T Answer<T>(string methodName)
        {
            string value;
            if (!Settings.TryGetValue(methodName, out value)) value = typeof(T) == typeof(string) ? string.Empty : "0";
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
