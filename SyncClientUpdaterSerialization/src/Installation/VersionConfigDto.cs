/*
 * Records the installed version string under the JSON "installedVersion" property.
 */
using System.Text.Json.Serialization;

namespace SyncClientUpdater.Serialization.Installation
{
    public class VersionConfigDto
    {
        [JsonPropertyName("installedVersion")]
        public string InstalledVersion { get; set; }
    }
}
