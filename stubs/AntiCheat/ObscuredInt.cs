// Stand-in for Anti-Cheat Toolkit's ObscuredInt (CodeStage.AntiCheat.ObscuredTypes): a plain int wrapper, a JSON number when serialized.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    [JsonConverter(typeof(ObscuredIntConverter))]
    public struct ObscuredInt
    {
        /// <summary>
        /// The number is kept as a plain int here, unlike Anti-Cheat Toolkit's ObscuredInt, which
        /// keeps it encrypted in memory.
        /// </summary>
        private int value;

        private ObscuredInt(int value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.value;
        }

        public static ObscuredInt operator ++(ObscuredInt input)
        {
            return new ObscuredInt(input.value + 1);
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }

    internal sealed class ObscuredIntConverter : JsonConverter<ObscuredInt>
    {
        public override void WriteJson(JsonWriter writer, ObscuredInt value, JsonSerializer serializer)
        {
            writer.WriteValue((int)value);
        }

        public override ObscuredInt ReadJson(JsonReader reader, Type objectType, ObscuredInt existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            return Convert.ToInt32(reader.Value);
        }
    }
}
