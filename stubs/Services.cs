// Stand-ins for Unity's UI components, scene loading, remote settings and Unity Ads.
// RemoteSettings (a server that can't be had) reads key=value lines from the file that REMOTE_SETTINGS names;
// Advertisement (an ad service) is always ready and reports every shown ad as finished.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Scene 0 is built anew at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.loading = true;
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class RemoteSettings
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static event Action Updated;

        public static void ForceUpdate()
        {
            values.Clear();
            var path = Environment.GetEnvironmentVariable("REMOTE_SETTINGS");
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    var pair = line.Split('=', 2);
                    if (pair.Length == 2)
                    {
                        values[pair[0].Trim()] = pair[1].Trim();
                    }
                }
            }
            if (Updated != null)
            {
                Updated();
            }
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            bool value;
            return values.ContainsKey(key) && bool.TryParse(values[key], out value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return values.ContainsKey(key) && int.TryParse(values[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float value;
            return values.ContainsKey(key) && float.TryParse(values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            return values.ContainsKey(key) ? values[key] : defaultValue;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            // Always true in this stub; Unity Ads reports whether the placement has an ad loaded.
            return true;
        }

        // What every ad reports; only a test sets it otherwise.
        public static ShowResult Result = ShowResult.Finished;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("ad: " + placementId + " " + Result);
            // The callback runs at once, inside Show; Unity Ads calls it only when the ad closes.
            showOptions.resultCallback(Result);
        }
    }
}
