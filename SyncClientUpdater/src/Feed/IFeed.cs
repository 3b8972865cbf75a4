/*
 * Asynchronously fetches ChannelMetadata for a Channel and downloads a Release as a Package, and
 * both calls report failure through Result.
 */
using CSharpFunctionalExtensions;
using SyncClientUpdater.Assets;

namespace SyncClientUpdater.Feed;

internal interface IFeed
{
    Task<Result<ChannelMetadata>> GetMetadataForChannel(Channel channel);
    Task<Result<Package>> Download(Release release);
}
