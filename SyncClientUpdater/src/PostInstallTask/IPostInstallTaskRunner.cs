/*
 * Asynchronously runs post-install work over an AssetCollection.
 */
using SyncClientUpdater.Assets;

namespace SyncClientUpdater.PostInstallTask;

internal interface IPostInstallTaskRunner
{
    Task RunPostInstall(AssetCollection assetCollection);
}
