// Stand-in for Anti-Cheat Toolkit's ObscuredString (CodeStage.AntiCheat.ObscuredTypes): a plain string wrapper, a JSON string when serialized.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    [JsonConverter(typeof(ObscuredStringConverter))]
    public struct ObscuredString
    {
        /// <summary>
        /// The text is kept as a plain string here, unlike Anti-Cheat Toolkit's ObscuredString,
        /// which keeps it encrypted in memory.
        /// </summary>
        private string value;

        private ObscuredString(string value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredString(string value)
        {
            return new ObscuredString(value);
        }

        public static implicit operator string(ObscuredString value)
        {
            return value.value;
        }
    }

    internal sealed class ObscuredStringConverter : JsonConverter<ObscuredString>
    {
        public override void WriteJson(JsonWriter writer, ObscuredString value, JsonSerializer serializer)
        {
            writer.WriteValue((string)value);
        }

        public override ObscuredString ReadJson(JsonReader reader, Type objectType, ObscuredString existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            return (string)reader.Value;
        }
    }
}
