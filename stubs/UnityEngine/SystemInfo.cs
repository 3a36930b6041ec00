// Stand-in for Unity's SystemInfo (device identity) and JsonUtility (public fields to JSON and back).
using System;
using System.Text.Json;

namespace UnityEngine
{
    public static class SystemInfo
    {
        /// <summary>The device's id: the GAME_DEVICE_ID environment variable, else the machine's name.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
                return string.IsNullOrEmpty(id) ? Environment.MachineName : id;
            }
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), s_Options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_Options); }
    }
}
