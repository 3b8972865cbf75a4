/*
 * Describes an installation by its version config, assets and version. Replace takes incoming
 * assets and a version and returns an AssetCollection.
 */
using SyncClientUpdater.Assets;
using SyncClientUpdater.Config;

namespace SyncClientUpdater.Install;

internal interface IInstallation
{
    VersionConfig VersionConfig { get; }
    IAssetCollection Assets { get; }
    Version Version { get; }
    AssetCollection Replace(AssetCollection incomingAssets, Version version);
}
