// Stand-in for Unity's rendering-side components and small engine services: Camera, LineRenderer,
// SpriteRenderer, Canvas, RectTransformUtility, Gizmos, Debug, PlayerPrefs and attributes.
// Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The live camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return (Camera)Engine.FindLive(typeof(Camera)).Find(c => ((Camera)c).CompareTag("MainCamera")); }
        }

        /// <summary>Orthographic: the screen centre is the camera position, the screen height 2 x size.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (point.x - Screen.width / 2f) * unitsPerPixel, centre.y + (point.y - Screen.height / 2f) * unitsPerPixel, centre.z + point.z);
        }
    }

    public class LineRenderer : Component
    {
        Vector3[] m_positions = new Vector3[2];
        public float startWidth = 0.2f;

        public int positionCount
        {
            get { return m_positions.Length; }
            set { Array.Resize(ref m_positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }

        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, m_positions, Math.Min(positions.Length, m_positions.Length));
        }
    }

    public class SpriteRenderer : Component { }

    public class Canvas : Behaviour { }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            return rect.rect.Contains(screenPoint);
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[log] " + message); }
    }

    /// <summary>Kept in a JSON file, path from SPILLZDROP_PREFS, so the next launch finds it.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values = new Dictionary<string, string>();

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("SPILLZDROP_PREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); }
        }

        public static int GetInt(string key, int defaultValue = 0) { return s_values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
        public static void SetInt(string key, int value) { s_values[key] = value.ToString(); }
        public static string GetString(string key, string defaultValue = "") { return s_values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { s_values[key] = value; }

        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(s_values, Formatting.Indented)); }

        internal static void Load()
        {
            s_values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
