/*
 * Updates an installation to the latest release of a channel when that release's version differs
 * from the installed one. The package is downloaded and verified, and its assets are extracted and
 * verified. Those assets replace the installed ones and the post-install task runs. The version
 * config is then written, the recorded file moves checkpointed, the new package directory moved
 * into place and the replaced assets purged. A failure before checkpointing reverts the recorded
 * moves. Success returns the new assets, a skipped update returns None, and a failure returns its
 * error, with each outcome counted in the update metrics.
 */
using System.Text.Json;
using CSharpFunctionalExtensions;
using SyncClientUpdater.Assets;
using SyncClientUpdater.Feed;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.PostInstallTask;
using SyncClientUpdater.Serialization;
using SyncClientUpdater.Telemetry;
using SyncClientUpdater.Util;

namespace SyncClientUpdater.Install;

internal class InstallationUpdater : IInstallationUpdater
{
    private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
    private readonly IFeed _feed;
    private readonly IFileSystem _fileSystem;
    private readonly Installation _installation;
    private readonly IKeyDirectories _keyDirectories;
    private readonly IPostInstallTaskRunner _postInstallTaskRunner;

    public InstallationUpdater(IFeed feed, IFileSystem fileSystem, Installation installation,
        IKeyDirectories keyDirectories, IPostInstallTaskRunner postInstallTaskRunner)
    {
        _feed = feed;
        _fileSystem = fileSystem;
        _installation = installation;
        _keyDirectories = keyDirectories;
        _postInstallTaskRunner = postInstallTaskRunner;
    }

    public async Task<Result<Maybe<AssetCollection>>> Update(ChannelMetadata channelMetadata)
    {
        var updateMeter = MeterCache.GetOrCreateMeter("SyncClientUpdater.UpdateMetrics");
        Logger.Info("Beginning update check for installation version '{InstallationVersion}'.", _installation.Version);
        var newAssets = Maybe<AssetCollection>.None;
        var latestRelease = channelMetadata.GetLatestRelease();

        // Any difference counts as an update, so the latest release is installed even when its
        // version is lower than the installed one.
        if (latestRelease.Version != _installation.Version)
        {
            updateMeter.GetOrCreateCounter("update.attempt.count").Increment();
            Logger.Info("Newer version '{ReleaseVersion}' is available.", latestRelease.Version);

            // Order matters: download and verify, extract and verify, swap files and run the
            // script, then persist. MapTry turns exceptions, including a script timeout, into a
            // failure that keeps the stack trace; TapTry does so for a failed version write. A
            // failure at any step before TapError reverts the recorded file moves. The steps
            // after it run only on success.
            var maybeReplacedAssets = await (await GetPackage(latestRelease))
                .Bind(GetAssets)
                .MapTry(async assets =>
                {
                    var oldAssets = _installation.Replace(assets, latestRelease.Version);
                    await _postInstallTaskRunner.RunPostInstall(assets);
                    // newAssets is set only after the post-install task returns, so a failed
                    // script leaves it None.
                    newAssets = assets;
                    return oldAssets;
                }, ExceptionFormatter.IncludeTrace)
                .TapTry(PersistVersionConfiguration)
                .Tap(_fileSystem.CheckPointFileMoves)
                .TapError(TryRevertAllFileMoves)
                .Tap(UpdateCurrentPackageDirectory)
                .Tap(oldAssets => oldAssets.TryPurge());

            if (maybeReplacedAssets.IsSuccess)
            {
                updateMeter.GetOrCreateCounter("update.success.count").Increment();
                Logger.Info("Successfully updated installation to version '{ReleaseVersion}'.", latestRelease.Version);
                return newAssets;
            }

            updateMeter.GetOrCreateCounter("update.failure.count").Increment();
            // Only the error text is passed on; the replaced assets from a partial run are not
            // returned.
            return Result.Failure<Maybe<AssetCollection>>(maybeReplacedAssets.Error);
        }

        updateMeter.GetOrCreateCounter("update.skip.count").Increment();
        Logger.Info("No updates available.");
        return Maybe<AssetCollection>.None;
    }

    /// <summary>
    /// A download failure and a failed package Verify both end up as the failed result.
    /// </summary>
    private Task<Result<Package>> GetPackage(Release release)
    {
        return _feed.Download(release)
            .Check(package => package.Verify());
    }

    /// <summary>
    /// The extracted assets are verified before use; on failure only the verification error is
    /// returned.
    /// </summary>
    private static Result<AssetCollection> GetAssets(Package package)
    {
        var assets = package.Extract();
        var result = assets.Verify();

        if (!result.IsSuccess)
            return Result.Failure<AssetCollection>(result.Error);

        return Result.Success(assets);
    }

    private void UpdateCurrentPackageDirectory()
    {
        using var movePackageDirectory = ActivitySourceCache.ActivitySource.StartActivity("Update Current Package Directory");
        var currentPackageDirectory = _keyDirectories.CurrentPackageAbsoluteDirectory();

        // The existing current package directory is removed first so the move targets a path that
        // does not exist.
        if (Directory.Exists(currentPackageDirectory)) _fileSystem.Delete(currentPackageDirectory);

        _fileSystem.Move(_keyDirectories.NewPackageAbsoluteDirectory(), currentPackageDirectory);
    }

    private void PersistVersionConfiguration()
    {
        using var updateConfigActivity = ActivitySourceCache.ActivitySource.StartActivity("Update Configuration");
        var versionConfigPath = _keyDirectories.VersionConfigAbsolutePath();
        // Replace has already set the in-memory VersionConfig to the new version, so this writes
        // the new version over the file.
        File.WriteAllText(versionConfigPath, _installation.VersionConfig.ToDto().Serialize());
    }

    private void TryRevertAllFileMoves()
    {
        using var revertFileMovesActivity = ActivitySourceCache.ActivitySource.StartActivity("Revert All File Moves");
        try
        {
            _fileSystem.RevertAllFileMoves();
        }
        catch (Exception ex)
        {
            // A revert error is only logged, so the returned error stays the one that made the
            // update fail.
            Logger.Warn(ex, "Failed to revert all file moves.");
        }
    }
}
