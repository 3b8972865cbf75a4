/*
 * Asynchronously supplies the Suffix value that IChannelBuilder.Build accepts.
 */
using SyncClientUpdater.Feed;

namespace SyncClientUpdater.Canary;

internal interface IChannelSuffixProvider
{
    Task<Suffix> GetSuffix();
}
