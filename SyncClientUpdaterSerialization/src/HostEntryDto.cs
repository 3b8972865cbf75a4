/*
 * Holds a nullable host name taken from the JSON "host" property.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SyncClientUpdater.Serialization
{
    public class HostEntryDto
    {
        [JsonPropertyName("host")]
        public string? Host { get; set; }
    }
}
