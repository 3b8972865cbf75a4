/*
 * Deletes soft-deleted leftovers from a directory, meaning files whose names end in ".old" with
 * optional trailing digits. Each matching file is deleted on its own, and Result.Try swallows a
 * failure on one file so the rest are still attempted.
 */
using System.Text.RegularExpressions;
using CSharpFunctionalExtensions;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.Telemetry;

namespace SyncClientUpdater.FileSystem;

internal class DirectoryCleanupProcessor : IDirectoryCleanupProcessor
{
    private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Matches "app.dll.old" and "app.dll.old3" but not "app.old.dll"; the two-second timeout
    /// bounds each match.
    /// </summary>
    private static readonly Regex SoftDeletedFileRegex = new(".+\\.old(\\d+)?$",
        RegexOptions.None, TimeSpan.FromSeconds(2));

    private readonly IFileSystem _fileSystem;

    public DirectoryCleanupProcessor(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public void Cleanup(AbsoluteDirectory directory)
    {
        using var cleanupActivity =
            ActivitySourceCache.ActivitySource.StartActivity("Cleanup Previous Installations");
        Logger.Debug("Attempting to clean up soft deleted files in directory '{Directory}'.", directory);

        // ToList fills the list of matches before the first delete runs.
        foreach (var softDeletedFile in _fileSystem.ListFiles(directory)
                     .Where(file => SoftDeletedFileRegex.IsMatch(file)).ToList())
            Result.Try(() => { _fileSystem.Delete(softDeletedFile); });
    }
}
