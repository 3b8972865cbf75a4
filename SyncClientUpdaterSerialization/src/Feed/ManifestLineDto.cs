/*
 * Describes one manifest entry: relative file path, checksum, byte size and a run-on-install flag.
 */
namespace SyncClientUpdater.Serialization.Feed
{
    public class ManifestLineDto
    {
        public string FileRelativePath { get; set; }
        public string Checksum { get; set; }
        public long SizeInBytes { get; set; }
        public bool RunOnInstall { get; set; }
    }
}
