// Stand-in for Unity's Resources: there are no prefab files, so Load gives a blank placeholder
// prefab holding the MonoBehaviour class named by the path's last segment, with its serialised
// engine-type fields filled.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> s_cache = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

        public static Object Load(string path)
        {
            // Only the last segment counts, so "a/Foo" and "b/Foo" give one shared prefab; Unity
            // tells them apart by the whole path.
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (s_cache.TryGetValue(name, out GameObject prefab)) return prefab;
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                .FirstOrDefault(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
            if (type == null) return null;
            prefab = new GameObject(name, true, false);
            s_cache[name] = prefab;
            Fill(prefab.AddComponent(type));
            return prefab;
        }

        static Type[] Types(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException) { return new Type[0]; }
        }

        /// <summary>Fills each null field Unity would serialise, as the placeholder's data.</summary>
        static void Fill(Component component)
        {
            GameObject go = component.gameObject;
            for (Type t = component.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    bool serialised = f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (!serialised || f.IsDefined(typeof(NonSerializedAttribute)) || !typeof(Object).IsAssignableFrom(ft) || ft.IsAbstract || (Object)f.GetValue(component)) continue;
                    object value;
                    if (ft == typeof(GameObject)) value = Child(go, f.Name, false);
                    else if (typeof(Transform).IsAssignableFrom(ft)) value = Child(go, f.Name, ft == typeof(RectTransform)).transform;
                    else if (typeof(Rigidbody2D).IsAssignableFrom(ft) || typeof(Collider2D).IsAssignableFrom(ft)) value = go.GetComponent(ft) ?? go.AddComponent(ft);
                    else if (typeof(MonoBehaviour).IsAssignableFrom(ft)) value = ((GameObject)Load(ft.Name))?.GetComponent(ft);
                    else value = Child(go, f.Name, false).AddComponent(ft);
                    f.SetValue(component, value);
                }
            }
        }

        static GameObject Child(GameObject parent, string name, bool rect)
        {
            var child = new GameObject(name, true, rect);
            child.m_isAsset = false;
            child.transform.m_parent = parent.transform;
            parent.transform.m_children.Add(child.transform);
            return child;
        }
    }
}
