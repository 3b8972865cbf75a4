/*
 * Represents the installed release: its version config and the asset collection on disk.
 * GetCurrent looks up the release matching the recorded installed version, builds its assets under
 * the installation root and verifies them. If no release matches or verification fails, it falls
 * back to the default version config with an UnknownAssetCollection for the latest release's
 * manifest. Replace swaps in new assets: the current ones are soft-deleted, the incoming ones
 * moved into the same base directory and the version set, and the old collection is handed back so
 * the caller can purge it later.
 */
using CSharpFunctionalExtensions;
using SyncClientUpdater.Assets;
using SyncClientUpdater.Config;
using SyncClientUpdater.Feed;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.Telemetry;

namespace SyncClientUpdater.Install;

internal class Installation : IInstallation
{
    private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

    private AssetCollection _assets;

    private Installation(VersionConfig versionConfig, AssetCollection assets)
    {
        VersionConfig = versionConfig;
        _assets = assets;
    }

    public VersionConfig VersionConfig { get; }

    public IAssetCollection Assets => _assets;

    public Version Version => VersionConfig.InstalledVersion;

    public static Installation GetCurrent(VersionConfig versionConfig, IKeyDirectories keyDirectories,
        ChannelMetadata channelMetadata, IFileSystem fileSystem)
    {
        using var getInstallationActivity = ActivitySourceCache.ActivitySource.StartActivity("Get Current Installation");

        return channelMetadata.GetReleaseByVersion(versionConfig.InstalledVersion)
            .Map(matchingRelease =>
                new AssetCollection(keyDirectories.InstallationRoot, matchingRelease.Manifest, fileSystem))
            .Map(currentAssets => new Installation(versionConfig, currentAssets))
            .ToResult("Not a valid installation.")
            .Check(installation => installation.Assets.Verify())
            .TapError(() => { Logger.Info("Initial or invalid installation detected."); })
            .GetValueOrDefault(() => AssumeInitialOrInvalidInstallation(keyDirectories.InstallationRoot, fileSystem,
                channelMetadata.GetLatestRelease()));
    }

    public AssetCollection Replace(AssetCollection incomingAssets, Version version)
    {
        using var installActivity = ActivitySourceCache.ActivitySource.StartActivity("Install");
        var oldAssets = _assets;
        // The old assets are soft-deleted before the incoming ones are moved into the same base
        // directory.
        oldAssets.SoftDelete();
        incomingAssets.MoveTo(_assets.BaseDirectory);
        _assets = incomingAssets;
        VersionConfig.SetVersion(version);
        // The returned collection still describes the soft-deleted files, which
        // InstallationUpdater purges only after the update is committed.
        return oldAssets;
    }

    private static Installation AssumeInitialOrInvalidInstallation(AbsoluteDirectory baseDirectory,
        IFileSystem fileSystem, Release latestRelease)
    {
        return new Installation(VersionConfig.Default,
            new UnknownAssetCollection(baseDirectory, latestRelease.Manifest, fileSystem));
    }
}
