using System.IO.Compression;
using CSharpFunctionalExtensions;
using SyncClientUpdater.Feed;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.Telemetry;
using SyncClientUpdater.Util;

namespace SyncClientUpdater.Assets;

/// <summary>
/// A downloaded release package: a zip in the new-package folder holding the release's manifest
/// files.
/// </summary>
internal class Package
{
    private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

    private readonly IFileSystem _fileSystem;

    private Package(FilePath filePath, Release release, IFileSystem fileSystem)
    {
        FilePath = filePath;
        Release = release;
        _fileSystem = fileSystem;
    }

    public FilePath FilePath { get; }

    public Release Release { get; }

    public static Result<Package> From(FilePath filePath, Release release, IFileSystem fileSystem)
    {
        if (!File.Exists(filePath))
        {
            return Result.Failure<Package>($"Package file '{filePath}' does not exist.");
        }

        return new Package(filePath, release, fileSystem);
    }

    /// <summary>
    /// Checks the file against the release's full package metadata; both failures are reported.
    /// </summary>
    public Result Verify()
    {
        using var _ = ActivitySourceCache.ActivitySource.StartActivity("Verify Package");
        var metadata = Release.FullPackageMetadata;
        var fileInfo = new FileInfo(FilePath);

        var sizeResult = Result.FailureIf(fileInfo.Length != metadata.SizeInBytes,
            $"Package '{FilePath}' size {fileInfo.Length} does not match expected size {metadata.SizeInBytes} bytes.");
        var checksumResult = Result.FailureIf(HashUtils.HashWithSha256(fileInfo) != metadata.Checksum,
            $"Checksum of package '{FilePath}' does not match expected checksum {metadata.Checksum}.");

        return Result.Combine(Environment.NewLine, sizeResult, checksumResult);
    }

    /// <summary>
    /// Unzips the package into the folder it lies in and returns the release's manifest there.
    /// </summary>
    public AssetCollection Extract()
    {
        using var _ = ActivitySourceCache.ActivitySource.StartActivity("Extract Package");
        Logger.Info("Extracting package '{Package}'.", FilePath);

        ZipFile.ExtractToDirectory(FilePath, FilePath.Directory, overwriteFiles: true);

        return new AssetCollection(FilePath.Directory, Release.Manifest, _fileSystem);
    }
}
