/*
 * Lists a channel's releases; with the extension defaults, Releases maps to JSON "releases".
 */
using System.Collections.Generic;

namespace SyncClientUpdater.Serialization.Feed
{
    public class ChannelMetadataDto
    {
        public IEnumerable<ReleaseDto> Releases { get; set; }
    }
}
