using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The frame loop, the Player and the stand-ins' records are one per run, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a new run of the game in a scene built by the example, with an empty save.</summary>
public static class Play
{
    public static void NewRun(string level = "Garage", Action<Player> before = null)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "racing-tests-" + Guid.NewGuid().ToString("N") + ".prefs");
        typeof(Player).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Host.Reset();
        AndroidActivity.Reset();
        Umeng.Analytics.Events.Clear();
        Globe.list_currentIndex = 0;
        Input.acceleration = Vector3.zero;
        Input.mouseButtons[0] = false;
        Input.mouseX = 0f;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Screen.width = 1280;
        Scenes.RaceType = 0;
        if (before != null) before(Player.GetInstance());
        Scenes.Install();
        Host.LoadLevel(level);
        Host.Frame();
    }

    /// <summary>A new Player on the same save, as on the next start of the game.</summary>
    public static Player Restart()
    {
        typeof(Player).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        return Player.GetInstance();
    }

    /// <summary>The object at a path from a root, such as "PanelUI/Button_right".</summary>
    public static GameObject Obj(string path)
    {
        string[] parts = path.Split(new[] { '/' }, 2);
        foreach (GameObject root in Host.Roots)
        {
            if (root.name != parts[0]) continue;
            Transform t = parts.Length > 1 ? root.transform.FindChild(parts[1]) : root.transform;
            if (t != null) return t.gameObject;
        }
        throw new ArgumentException("no object at " + path);
    }

    public static T Get<T>(string path) where T : Component { return Obj(path).GetComponent<T>(); }

    public static string Text(string path) { return Get<UILabel>(path).text; }

    public static string Sprite(string path) { return Get<UISprite>(path).spriteName; }
}
