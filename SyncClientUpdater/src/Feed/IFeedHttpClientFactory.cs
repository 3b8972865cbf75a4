/*
 * Creates an HTTP client wrapper configured from an OverrideConfig.
 */
using SyncClientUpdater.Config;

namespace SyncClientUpdater.Feed;

internal interface IFeedHttpClientFactory
{
    IHttpClientWrapper CreateClient(OverrideConfig config);
}
