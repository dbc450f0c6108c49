// Small working replacement for the framework's game-server client (Kanga, KangaRequests,
// KangaObjects): server objects filled from JSON through their mappings. The game server itself
// is a plain stand-in that answers each request from a JSON file per endpoint under the folder
// named by SPILLZDROP_SERVER (default: server/ beside the program, copied from stubs/server/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Core.Utils;
using KangaRequests;
using Newtonsoft.Json.Linq;

namespace Kanga
{
    [Serializable]
    public class ServerObjectBase
    {
        [NonSerialized] Dictionary<string, FieldInfo> m_mappings;

        protected virtual void AddMappings() { }

        protected void AddMapping<T>(string key, Expression<Func<T>> field)
        {
            m_mappings[key] = (FieldInfo)((MemberExpression)field.Body).Member;
        }

        /// <summary>Sets each mapped field present in the JSON, nested objects and arrays included.</summary>
        internal void Fill(JObject json)
        {
            m_mappings = new Dictionary<string, FieldInfo>();
            AddMappings();
            foreach (KeyValuePair<string, FieldInfo> mapping in m_mappings)
            {
                JToken token = json[mapping.Key];
                if (token != null && token.Type != JTokenType.Null)
                {
                    mapping.Value.SetValue(this, Convert(token, mapping.Value.FieldType));
                }
            }
        }

        static object Convert(JToken token, Type type)
        {
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(type.GetElementType(), token.Count());
                int i = 0;
                foreach (JToken item in token)
                {
                    array.SetValue(Convert(item, type.GetElementType()), i++);
                }
                return array;
            }
            if (typeof(ServerObjectBase).IsAssignableFrom(type))
            {
                var obj = (ServerObjectBase)Activator.CreateInstance(type);
                obj.Fill((JObject)token);
                return obj;
            }
            return token.ToObject(type);
        }
    }

    [Serializable]
    public class ServerObjectDocument : ServerObjectBase
    {
        public string objectID;

        protected override void AddMappings()
        {
            AddMapping("objectID", () => objectID);
        }
    }

    /// <summary>A response: its hits (documents) and helper objects, keyed by class name.</summary>
    public class ResponseObjectHandler
    {
        internal readonly JObject m_response;

        internal ResponseObjectHandler(JObject response)
        {
            m_response = response;
        }

        IEnumerable<JObject> Hits { get { return m_response["hits"]?.OfType<JObject>() ?? Enumerable.Empty<JObject>(); } }

        public int GetNumHits()
        {
            return Hits.Count();
        }

        public T GetHit<T>(string id) where T : ServerObjectDocument, new()
        {
            JObject hit = Hits.FirstOrDefault(h => (string)h["objectID"] == id);
            return hit == null ? null : Create<T>(hit);
        }

        public T GetHelperObject<T>() where T : ServerObjectBase, new()
        {
            return m_response["helpers"]?[typeof(T).Name] is JObject helper ? Create<T>(helper) : null;
        }

        static T Create<T>(JObject json) where T : ServerObjectBase, new()
        {
            T obj = new T();
            obj.Fill(json);
            return obj;
        }
    }

    /// <summary>Game server stand-in: no cache, so cacheCallback is never called.</summary>
    public class KangaServer : MonoSingleton<KangaServer>
    {
        static string DataFolder
        {
            get { return Environment.GetEnvironmentVariable("SPILLZDROP_SERVER") ?? Path.Combine(AppContext.BaseDirectory, "server"); }
        }

        public void QueueRequest(Request request, string requestGroupId, Action<Hashtable> errorCallback, Action<ResponseObjectHandler> successCallback, Action<ResponseObjectHandler> cacheCallback, long cacheTimeOut)
        {
            string path = Path.Combine(DataFolder, request.endpoint.TrimStart('/') + ".json");
            bool found = File.Exists(path);
            Console.WriteLine($"[server] {request.method} {request.endpoint}: {(found ? "ok" : "not found")}");
            if (found)
            {
                successCallback?.Invoke(new ResponseObjectHandler(JObject.Parse(File.ReadAllText(path))));
            }
            else
            {
                errorCallback?.Invoke(new Hashtable { { "error", "not found" }, { "endpoint", request.endpoint } });
            }
        }
    }
}

namespace KangaRequests
{
    public class Request
    {
        public string method;
        public string endpoint;
        public bool cacheToDisk;
        public CacheSearchCriteria hitCacheSearch;
        public CacheSearchCriteria[] helperCacheSearch;
        public readonly RequestData requestData = new RequestData();

        public class RequestData
        {
            public readonly Hashtable args = new Hashtable();
        }
    }

    public class BaseOptions
    {
        public string requestGroupId;
        public long cacheTimeOut;
        public readonly Hashtable args = new Hashtable();

        public void UpdateArgs(Hashtable requestArgs)
        {
            foreach (DictionaryEntry arg in args)
            {
                requestArgs[arg.Key] = arg.Value;
            }
        }
    }

    /// <summary>Names the class of object a request looks for in the cache.</summary>
    public class CacheSearchCriteria
    {
        public readonly string objectType;

        public CacheSearchCriteria(string objectType)
        {
            this.objectType = objectType;
        }
    }
}

namespace KangaObjects
{
    [Serializable]
    public class GameSettings : Kanga.ServerObjectBase
    {
        public PushNotificationInfo[] pushNotificationInfos;

        protected override void AddMappings()
        {
            AddMapping("pushNotificationInfos", () => pushNotificationInfos);
        }

        [Serializable]
        public class PushNotificationInfo : Kanga.ServerObjectBase
        {
            public long timeInMilliSeconds;
            public string title;
            public string message;

            protected override void AddMappings()
            {
                AddMapping("timeInMilliSeconds", () => timeInMilliSeconds);
                AddMapping("title", () => title);
                AddMapping("message", () => message);
            }
        }
    }

    [Serializable]
    public class LevelOrder : Kanga.ServerObjectBase
    {
        public string[] orderedLevelIDs;

        protected override void AddMappings()
        {
            AddMapping("orderedLevelIDs", () => orderedLevelIDs);
        }
    }
}
