/*
 * Manages the files listed in a manifest under a base directory. Verify checks each file's size
 * and SHA-256 checksum against its manifest line. MoveTo relocates the files and repoints
 * BaseDirectory to the new directory. SoftDelete renames each file aside with an ".old" name and
 * records every rename in a journal, and TryPurge deletes only the files named in that journal, so
 * SoftDelete must run before TryPurge. After a completed SoftDelete, MoveTo and a second
 * SoftDelete throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CSharpFunctionalExtensions;
using NLog;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.Feed;
using SyncClientUpdater.FileSystem;
using SyncClientUpdater.Telemetry;
using SyncClientUpdater.Util;

namespace SyncClientUpdater.Assets;

internal class AssetCollection : IAssetCollection
{
    private const string INVALID_OPERATION_MESSAGE = "Asset collection has already been soft deleted.";
    /// <summary>
    /// Holds one record per rename done by SoftDelete. TryPurge removes a record only after its
    /// file is deleted, so files that fail to delete stay listed for a later TryPurge call.
    /// </summary>
    protected readonly FileMoveJournal _internalFileMoveJournal = new();
    /// <summary>
    /// Set only after every rename succeeds; if a rename throws partway, this stays false while the
    /// journal keeps the renames already done.
    /// </summary>
    private bool _softDeleted;


    public AssetCollection(AbsoluteDirectory baseDirectory, IReadOnlyCollection<ManifestLine> manifest, IFileSystem fileSystem)
    {
        BaseDirectory = baseDirectory;
        Manifest = manifest;
        FileSystem = fileSystem;
    }

    public AbsoluteDirectory BaseDirectory { get; private set; }
    public IReadOnlyCollection<ManifestLine> Manifest { get; }
    protected IFileSystem FileSystem { get; }

    public Result Verify()
    {
        using var _ = ActivitySourceCache.ActivitySource.StartActivity("Verify AssetCollection");

        // VerifyFiles is lazy: Any stops at the first failure, and Where then runs the sequence
        // again from the start, re-reading and re-hashing the files; the errors are joined one per
        // line.
        var verificationResults = VerifyFiles();
        if (verificationResults.Any(result => result.IsFailure))
        {
            return Result.Failure(string.Join(Environment.NewLine,
                verificationResults.Where(r => r.IsFailure).Select(r => r.Error)));
        }
        return Result.Success();
    }

    public void SoftDelete()
    {
        using var _ = ActivitySourceCache.ActivitySource.StartActivity("Soft Delete AssetCollection");

        if (_softDeleted)
        {
            throw new InvalidOperationException(INVALID_OPERATION_MESSAGE);
        }

        foreach (var asset in this)
        {
            var assetDirectory = BaseDirectory + asset.RelativeDirectory;
            var originalFileName = asset.FileName;
            // Picks a name that is free in the same folder, so the renamed copy never overwrites
            // an existing file.
            var newFileName = GenerateUniqueFileName(originalFileName, assetDirectory);
            var oldFilePath = assetDirectory.WithFile(originalFileName);
            var newFilePath = assetDirectory.WithFile(newFileName);
            // Goes through the virtual Rename, which journals the move only after it succeeds, so
            // a failed move leaves no record to purge.
            Rename(oldFilePath, newFilePath);
        }

        _softDeleted = true;
    }

    public void TryPurge()
    {
        using var _ = ActivitySourceCache.ActivitySource.StartActivity("Hard Delete AssetCollection");

        if (!_softDeleted)
        {
            throw new InvalidOperationException("Cannot purge an asset collection that has not been soft deleted yet.");
        }

        // Copied to a list because the loop removes entries from the journal while it runs.
        var filesToDelete = _internalFileMoveJournal.ToList();
        foreach (var file in filesToDelete)
        {
            try
            {
                FileSystem.Delete(file.DestinationFilePath);
                _internalFileMoveJournal.Remove(file);
            }
            catch (IOException exception)
            {
                // IO errors such as a locked file are logged as warnings; the record stays in the
                // journal and the loop goes on to the next file.
                Logger.Warn(exception, "Failed to purge asset '{FilePath}'.", file.DestinationFilePath);
            }
            catch (UnauthorizedAccessException exception)
            {
                // Access-denied failures are logged only at debug level and are otherwise handled
                // like IO errors.
                Logger.Debug(exception, "Failed to purge asset '{FilePath}'.", file.DestinationFilePath);
            }
        }
    }

    public virtual void MoveTo(AbsoluteDirectory targetDirectory)
    {
        using var _ = ActivitySourceCache.ActivitySource.StartActivity("Move AssetCollection");

        if (_softDeleted)
        {
            throw new InvalidOperationException(INVALID_OPERATION_MESSAGE);
        }

        foreach (var asset in this)
        {
            // Uses the current BaseDirectory, which points to the last target after an earlier
            // MoveTo.
            var sourceFilePath = BaseDirectory + asset.RelativeDirectory + asset.FileName;
            var targetAssetDirectory = targetDirectory + asset.RelativeDirectory;
            var targetFilePath = targetDirectory + asset.RelativeDirectory + asset.FileName;
            // Creates any missing nested folders and does nothing if the folder already exists.
            Directory.CreateDirectory(targetAssetDirectory);
            FileSystem.Move(sourceFilePath, targetFilePath);
        }
        // Updated only after every file has moved; if a move throws, BaseDirectory still names the
        // old folder although some files are already in the target.
        BaseDirectory = targetDirectory;
    }

    protected virtual void Rename(FilePath oldFilePath, FilePath newFilePath)
    {
        FileSystem.Move(oldFilePath, newFilePath);

        _internalFileMoveJournal.Add(new FileMoveRecord(oldFilePath, newFilePath));
    }

    private static FileName GenerateUniqueFileName(FileName existingFileName, AbsoluteDirectory fileBasePath)
    {
        var baseFileName = FileName.From(existingFileName.Value + ".old");
        var suffix = 0;
        var fileName = baseFileName;
        var filePath = fileBasePath.WithFile(fileName);
        // Checks the disk through File.Exists, not the injected FileSystem. The first candidate is
        // the name plus ".old", then that base name followed by 0, 1, 2 and so on until no file
        // exists.
        while (File.Exists(filePath))
        {
            fileName = FileName.From($"{baseFileName}{suffix++}");
            filePath = fileBasePath.WithFile(fileName);
        }
        return fileName;
    }

    private IEnumerable<Result> VerifyFiles()
    {
        foreach (var manifestLine in Manifest)
        {
            var filePath = (BaseDirectory + manifestLine.RelativeDirectory).WithFile(manifestLine.FileName);
            if (!File.Exists(filePath))
            {
                yield return Result.Failure($"File '{filePath}' does not exist.");
                continue;
            }

            var fileInfo = new FileInfo(filePath);
            // A size mismatch does not skip the checksum check, so one manifest line can yield two
            // failures.
            if (fileInfo.Length != manifestLine.SizeInBytes)
            {
                yield return Result.Failure($"File '{filePath}' size does not match expected size {manifestLine.SizeInBytes} bytes.");
            }

            // Reads the whole file to compute the hash.
            if (HashUtils.HashWithSha256(fileInfo) != manifestLine.Checksum)
            {
                yield return Result.Failure($"Checksum of file '{filePath}' does not match expected checksum {manifestLine.Checksum}.");
                continue;
            }

            // Reached only when the file exists and both its size and checksum match.
            yield return Result.Success();
        }
    }

    public IEnumerator<Asset> GetEnumerator()
    {
        // Builds new Asset objects from the manifest on every enumeration; nothing is cached.
        return Manifest.Select(manifestLine => new Asset(manifestLine.RelativeDirectory, manifestLine.FileName, manifestLine.RunOnInstall, manifestLine.Checksum, manifestLine.SizeInBytes)).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
