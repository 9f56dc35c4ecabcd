// Stand-in for the Unity engine's Resources and JsonUtility. Resources.Load reads the file of that name in the
// Resources folder beside the program: a TextAsset gets its text, any other type is filled from its JSON by the
// engine's serialization rules (public fields, and private ones marked SerializeField; no properties).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            var text = File.ReadAllText(file);
            var asset = typeof(T) == typeof(TextAsset) ? (T)(Object)new TextAsset(text) : JsonUtility.FromJson<T>(text);
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new EngineSerialization() };

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings);

        private sealed class EngineSerialization : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var members = new List<MemberInfo>();
                for (; type != null && type != typeof(Object); type = type.BaseType)
                {
                    members.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField))));
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Ignored = false;
                property.Readable = property.Writable = true;
                return property;
            }
        }
    }
}
