// Replacement for BayatGames.SaveGameFree, written for this project from its callers: each key is
// a file under Application.persistentDataPath, written with the current Serializer (JSON unless
// set otherwise). As with Unity's serialization, an object's public fields are what is saved, and
// references inside one saved value are kept. A file the current Serializer can't read (one
// written before ClearAll switched it) reads as unsaved.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BayatGames.SaveGameFree.Serializers;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        public static ISaveGameSerializer Serializer { get; set; } = new SaveGameJsonSerializer();

        public static void Save<T>(string identifier, T obj)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            using (var stream = File.Create(Path.Combine(Application.persistentDataPath, identifier)))
                Serializer.Serialize(obj, stream);
        }

        // The saved value, or default(T) where none was saved or the current Serializer can't read it.
        public static T Load<T>(string identifier)
        {
            var path = Path.Combine(Application.persistentDataPath, identifier);
            if (!File.Exists(path)) return default(T);
            using (var stream = File.OpenRead(path))
                try
                {
                    return Serializer.Deserialize<T>(stream);
                }
                catch (JsonException)
                {
                    return default(T);
                }
        }
    }
}

namespace BayatGames.SaveGameFree.Serializers
{
    public interface ISaveGameSerializer
    {
        void Serialize<T>(T obj, Stream stream);

        T Deserialize<T>(Stream stream);
    }

    public class SaveGameJsonSerializer : ISaveGameSerializer
    {
        public void Serialize<T>(T obj, Stream stream)
        {
            using (var writer = new StreamWriter(stream))
                Fields.Serializer.Serialize(writer, obj);
        }

        public T Deserialize<T>(Stream stream)
        {
            using (var reader = new JsonTextReader(new StreamReader(stream)))
                return Fields.Serializer.Deserialize<T>(reader);
        }
    }

    // BSON, whose root must be a document: the value is wrapped in one.
    public class SaveGameBinarySerializer : ISaveGameSerializer
    {
        class Document<T>
        {
            public T value;
        }

        public void Serialize<T>(T obj, Stream stream)
        {
            using (var writer = new BsonDataWriter(stream))
                Fields.Serializer.Serialize(writer, new Document<T> { value = obj });
        }

        public T Deserialize<T>(Stream stream)
        {
            using (var reader = new BsonDataReader(stream))
                return Fields.Serializer.Deserialize<Document<T>>(reader).value;
        }
    }

    class Fields : DefaultContractResolver
    {
        static readonly Fields resolver = new Fields();

        // A new serializer for each value, so that reference ids start again in each file.
        internal static JsonSerializer Serializer => new JsonSerializer
        {
            ContractResolver = resolver,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects
        };

        protected override List<MemberInfo> GetSerializableMembers(System.Type objectType) =>
            objectType.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>().ToList();
    }
}
