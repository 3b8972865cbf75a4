/*
 * Describes one release package by type, file name, checksum and byte size.
 */
namespace SyncClientUpdater.Serialization.Feed
{
    public class PackageMetadataDto
    {
        public string Type { get; set; }
        public string FileName { get; set; }
        public string Checksum { get; set; }
        public long SizeInBytes { get; set; }
    }
}
