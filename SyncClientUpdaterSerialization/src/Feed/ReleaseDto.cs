/*
 * Ties a version string to its packages and manifest lines; either collection stays null when
 * absent from the JSON.
 */
using System.Collections.Generic;

namespace SyncClientUpdater.Serialization.Feed
{
    public class ReleaseDto
    {
        public string Version { get; set; }
        public IEnumerable<PackageMetadataDto> Packages { get; set; }
        public IEnumerable<ManifestLineDto> Manifest { get; set; }
    }
}
