// Small working replacement for the framework's core logic (Core.Utils, Core.Localisation):
// behaviour base, singletons, bucketed save data, the string table, epoch time and boot stats.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Core.Utils
{
    public class BaseBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void Start() { }
        protected virtual void Update() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
    }

    public class MonoSingleton<T> : BaseBehaviour where T : MonoBehaviour
    {
        static T s_instance;

        /// <summary>The live instance, created on a new GameObject when there is none.</summary>
        public static T Instance { get { return GetTypedInstance<T>(); } }

        /// <summary>The instance as the subclass U, created as U when there is none.</summary>
        public static U GetTypedInstance<U>() where U : T
        {
            if (!s_instance) new GameObject(typeof(U).Name).AddComponent<U>();
            return (U)s_instance;
        }

        public void Touch() { }

        protected override void Awake()
        {
            base.Awake();
            if (!s_instance) s_instance = this as T;
            Init();
        }

        protected virtual void Init() { }
    }

    /// <summary>
    /// Routes each key to the bucket that claims it; a bucket's values are kept in PlayerPrefs under
    /// its bucket key. A key no bucket claims is kept in PlayerPrefs under its own name.
    /// </summary>
    public class SaveDataManager : MonoSingleton<SaveDataManager>
    {
        readonly Dictionary<string, BucketBase> m_keyBuckets = new Dictionary<string, BucketBase>();

        protected override void Init() { CreateBuckets(); }

        protected virtual void CreateBuckets() { }

        protected void AddBucket(BucketBase bucket, bool cloudSaved)
        {
            bucket.Load();
            bucket.AddKeys(m_keyBuckets);
        }

        static BucketBase BucketFor(string key)
        {
            Instance.m_keyBuckets.TryGetValue(key, out BucketBase bucket);
            return bucket;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            BucketBase bucket = BucketFor(key);
            return bucket != null ? bucket.GetInt(key, defaultValue) : PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            BucketBase bucket = BucketFor(key);
            if (bucket != null) bucket.SetInt(key, value);
            else PlayerPrefs.SetInt(key, value);
        }

        public static bool GetBool(string key, bool defaultValue = false) { return GetInt(key, defaultValue ? 1 : 0) != 0; }
        public static void SetBool(string key, bool value) { SetInt(key, value ? 1 : 0); }
    }

    public abstract class BucketBase
    {
        Dictionary<string, int> m_values;

        public abstract void AddKeys(Dictionary<string, BucketBase> keyBucketDict);
        public abstract string GetBucketKey();

        internal void Load() { m_values = JsonConvert.DeserializeObject<Dictionary<string, int>>(PlayerPrefs.GetString(GetBucketKey(), "{}")); }

        internal int GetInt(string key, int defaultValue) { return m_values.TryGetValue(key, out int value) ? value : defaultValue; }

        internal void SetInt(string key, int value)
        {
            m_values[key] = value;
            PlayerPrefs.SetString(GetBucketKey(), JsonConvert.SerializeObject(m_values));
        }
    }

    public static class Date
    {
        static readonly long s_processStart = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        /// <summary>Wall clock at process start, advanced by game time, so frames drive it.</summary>
        public static long GetEpochTimeMills() { return s_processStart + (long)(Time.s_total * 1000); }
    }

    public class UseStatsManager : MonoSingleton<UseStatsManager>
    {
        internal const string NUM_BOOTS = "num_boots";

        public int GetNumberOfBoots() { return PlayerPrefs.GetInt(NUM_BOOTS); }
    }
}

namespace Core.Localisation
{
    /// <summary>Reads the game's string table (strings.txt, key=value lines) beside the program.</summary>
    public static class TextManager
    {
        static Dictionary<string, string> s_table;

        public static string Get(string key)
        {
            if (s_table == null)
            {
                s_table = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "strings.txt"))
                    .Where(line => line.Contains('='))
                    .ToDictionary(line => line.Substring(0, line.IndexOf('=')).Trim(), line => line.Substring(line.IndexOf('=') + 1).Trim());
            }
            return s_table.TryGetValue(key, out string text) ? text : key;
        }
    }
}
