// A plain stand-in for the Unity engine: JsonUtility over Newtonsoft.Json, with the fields Unity serializes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new Serialization(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);

        public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : JsonConvert.DeserializeObject<T>(json, settings);

        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, settings);
    }

    /// <summary>Which fields Unity serializes: public or [SerializeField] ones, never properties or delegates.</summary>
    internal class Serialization : DefaultContractResolver
    {
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != null && type != typeof(MonoBehaviour) && type != typeof(Component) && type != typeof(ScriptableObject) && type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        yield return field;
                    }
                }
            }
        }

        /// <summary>Makes an object as Unity does: through its parameterless constructor, else without one.</summary>
        internal static object Create(Type type) =>
            type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);

        protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
            Fields(objectType).Where(f => !typeof(Object).IsAssignableFrom(f.FieldType)).Cast<MemberInfo>().ToList();

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            property.Readable = property.Writable = true;
            property.Ignored = false;
            return property;
        }

        /// <summary>An asset is read field by field, even when it can be enumerated.</summary>
        protected override JsonContract CreateContract(Type objectType) =>
            typeof(Object).IsAssignableFrom(objectType) ? CreateObjectContract(objectType) : base.CreateContract(objectType);

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            var contract = base.CreateObjectContract(objectType);
            contract.DefaultCreator = () => Create(objectType);
            contract.DefaultCreatorNonPublic = false;
            return contract;
        }
    }
}
