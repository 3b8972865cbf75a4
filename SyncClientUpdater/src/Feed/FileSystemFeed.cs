/*
 * Serves channel metadata and release packages from a feed stored on local disk, with a channels
 * folder for per-channel metadata files and a packages folder for package files. Both operations
 * return a failed Result rather than throwing when the expected file is missing. Metadata is
 * deserialized into a DTO and then converted with ChannelMetadata.FromDto. A package is copied
 * into the new-package workspace directory and wrapped as a Package there.
 */
using System.Text.Json;

using CSharpFunctionalExtensions;

using NLog;

using SyncClientUpdater.Assets;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.Serialization;
using SyncClientUpdater.Serialization.Feed;
using SyncClientUpdater.Telemetry;

namespace SyncClientUpdater.Feed;

internal class FileSystemFeed : IFeed
{
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Folder under the feed root that holds one metadata file per channel.
    /// </summary>
    private static RelativeDirectory _channelsDirectory = RelativeDirectory.FromPath("channels");

    /// <summary>
    /// Folder under the feed root that holds the package files named by release metadata.
    /// </summary>
    private static RelativeDirectory _packagesDirectory = RelativeDirectory.FromPath("packages");


    private AbsoluteDirectory _feedDirectory;

    private IKeyDirectories _keyDirectories;

    private IFileSystem _fileSystem;

    public FileSystemFeed(
        AbsoluteDirectory feedDirectory,
        IKeyDirectories keyDirectories,
        IFileSystem fileSystem)
    {
        _feedDirectory = feedDirectory;
        _keyDirectories = keyDirectories;
        _fileSystem = fileSystem;
    }
    public async Task<Result<ChannelMetadata>> GetMetadataForChannel(Channel channel)
    {
        using var activity = ActivitySourceCache.ActivitySource.StartActivity("Get Metadata");
        var channelMetadataFileName = channel.ToChannelMetadataFileName();

        Logger.Debug("Attempting to fetch metadata for channel '{Channel}' from metadata file {ChannelMetadataFileName}.", channel, channelMetadataFileName);

        var fullChannelMetadataPath = _feedDirectory
            .Append(_channelsDirectory)
            .WithFile(channelMetadataFileName);

        // A missing file gives a failure naming the full path; errors during deserialization are
        // caught by Result.Try below instead.
        if (!File.Exists(fullChannelMetadataPath))
        {
            return Result.Failure<ChannelMetadata>(
                $"Metadata for channel '{channel}' not found at '{fullChannelMetadataPath}'.");
        }

        await using var fileStream = File.OpenRead(fullChannelMetadataPath);

        // A null deserialization result is turned into an exception so that Result.Try reports it
        // as a failure, and only a non-null DTO reaches ChannelMetadata.FromDto through Bind.
        return await Result.Try(async () => await fileStream.DeserializeAsync<ChannelMetadataDto>()
                               ?? throw new ArgumentException($"Failed to deserialize metadata for channel '{channel}'."))
                           .Bind(ChannelMetadata.FromDto);
    }

    /// <summary>
    /// All work runs synchronously, and the outcome is wrapped in a completed task, so the copy has
    /// finished before the caller awaits.
    /// </summary>
    public Task<Result<Package>> Download(Release release)
    {
        using var activity = ActivitySourceCache.ActivitySource.StartActivity("Download Package");
        
        Logger.Info("Attempting to download release version '{ReleaseVersion}'.", release.Version);

        var fullPackageMetadata = release.FullPackageMetadata;

        var packageFileName = fullPackageMetadata.FileName;
        var sourcePackagePath = _feedDirectory.Append(_packagesDirectory).WithFile(packageFileName);
        if (!File.Exists(sourcePackagePath))
        {
            return Task.FromResult(Result.Failure<Package>(
                $"{fullPackageMetadata.Type} package '{packageFileName}' not found."));
        }

        // Download the package to workspace from the _feedDirectory

        var workspaceDestinationPackageFileName = _keyDirectories.NewPackageAbsoluteDirectory() + packageFileName;
        // The workspace directory is created before copying, because File.Copy needs the
        // destination folder to exist.
        Directory.CreateDirectory(_keyDirectories.NewPackageAbsoluteDirectory());
        // A package left at the destination, e.g. by an earlier try, is overwritten.
        File.Copy(sourcePackagePath, workspaceDestinationPackageFileName, overwrite: true);

        // The Package is built from the copied workspace file, not from the source file in the
        // feed.
        return Task.FromResult(Package.From(workspaceDestinationPackageFileName, release, _fileSystem));
    }
}
