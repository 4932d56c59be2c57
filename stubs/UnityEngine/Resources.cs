// Stand-in for Unity's engine (Resources, assets, audio, JsonUtility): not Unity. Text assets come from the output's
// Resources folder; art and sound are blank placeholders that carry their path as name.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class TextAsset : Object { public string text; }
    public class Sprite : Object { }
    public class AudioClip : Object { public float length = 1f; }

    public static class Resources
    {
        /// <summary>
        /// This always loads as TextAsset, while Unity's untyped Load returns whatever asset lies
        /// at the path, or null.
        /// </summary>
        public static Object Load(string path) { return Load<TextAsset>(path); }

        public static T Load<T>(string path) where T : Object, new()
        {
            if (typeof(T) != typeof(TextAsset)) return new T { name = path };
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
            return null;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public void Play() { Console.WriteLine("sound: " + (clip == null ? "none" : clip.name)); }
        /// <summary>
        /// Does nothing here, while Unity's Stop halts the clip that Play started.
        /// </summary>
        public void Stop() { }
    }

    public class TextMesh : Component { public string text; }

    /// <summary>Public and [SerializeField] fields, as Unity's serializer; enums as numbers.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldResolver() };

        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, settings); }
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }

        class FieldResolver : DefaultContractResolver
        {
            protected override System.Collections.Generic.List<MemberInfo> GetSerializableMembers(Type type)
            {
                var list = new System.Collections.Generic.List<MemberInfo>();
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                return list;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (objectType.GetConstructor(Type.EmptyTypes) == null)
                    c.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                return c;
            }
        }
    }
}
