/*
 * Builds a Channel from an app identifier and a suffix.
 */
using SyncClientUpdater.Feed;

namespace SyncClientUpdater.Feed;

internal interface IChannelBuilder
{
    Channel Build(AppIdentifier appIdentifier, Suffix suffix);
}
