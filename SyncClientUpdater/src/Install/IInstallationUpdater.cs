/*
 * Asynchronously updates from channel metadata, and the Result may succeed with an empty Maybe
 * that holds no AssetCollection.
 */
using CSharpFunctionalExtensions;
using SyncClientUpdater.Assets;
using SyncClientUpdater.Feed;

namespace SyncClientUpdater.Install;

internal interface IInstallationUpdater
{
    Task<Result<Maybe<AssetCollection>>> Update(ChannelMetadata channelMetadata);
}
