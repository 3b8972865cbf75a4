/*
 * Synchronously fetches an OverrideConfig, the type that IFeedHttpClientFactory builds clients
 * from.
 */
namespace SyncClientUpdater.Config;

internal interface IOverrideConfigProvider
{
    OverrideConfig FetchConfig();
}
