/*
 * Shares one settings object between Serialize and Deserialize, so the converter that writes enums
 * also reads them back. Output is indented.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace _Project.Develop.Runtime.Utilities.DataManagment.Serializers
{
    /// <summary>
    /// JSON through Newtonsoft.Json; enums are written by name.
    /// </summary>
    public class JsonSerializer : IDataSerializer
    {
        /// <summary>
        /// With StringEnumConverter, AudioType.Music is written as "Music" rather than 1, and
        /// reading accepts that name.
        /// </summary>
        private readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            Converters = { new StringEnumConverter() }
        };

        public string Serialize<TData>(TData data)
        {
            return JsonConvert.SerializeObject(data, _settings);
        }

        public TData Deserialize<TData>(string serializedData)
        {
            return JsonConvert.DeserializeObject<TData>(serializedData, _settings);
        }
    }
}
