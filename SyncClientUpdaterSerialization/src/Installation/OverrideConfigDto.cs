/*
 * Carries a file-system feed directory, a channel suffix override and a dev-mode flag.
 */
namespace SyncClientUpdater.Serialization.Installation
{
    public class OverrideConfigDto
    {
        public string FileSystemFeedDirectory { get; set; }
        public string ChannelSuffixOverride { get; set; }
        public bool IsDevMode { get; set; }
    }
}
