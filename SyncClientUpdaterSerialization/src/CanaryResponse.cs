/*
 * Holds the single string carried in a JSON "suffix" property.
 */
using System.Text.Json.Serialization;

namespace SyncClientUpdater.Serialization
{
    public class CanaryResponse
    {
        [JsonPropertyName("suffix")]
        public string Suffix { get; set; }
    }
}
