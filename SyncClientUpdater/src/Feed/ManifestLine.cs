/*
 * Turns a deserialized manifest entry into a validated ManifestLine. FromDto first rejects a null
 * DTO, then parses the path, checksum and size separately, each into its own Result, so that one
 * bad field does not hide errors in the others. When all three succeed it builds the instance;
 * otherwise it returns one failure that joins every error message.
 */
using CSharpFunctionalExtensions;

using SyncClientUpdater.FilePathing;
using SyncClientUpdater.Serialization.Feed;
using SyncClientUpdater.Util;

namespace SyncClientUpdater.Feed;

/// <summary>
/// A single file reference like what might be found in a line in
/// a manifest file.
/// </summary>
internal class ManifestLine
{
    public ManifestLine(
        RelativeDirectory relativeDirectory,
        FileName fileName,
        Sha256Checksum checksum,
        FileSizeBytes sizeInBytes,
        bool runOnInstall)
    {
        // Only executable files may be flagged to run on install; any other combination is
        // rejected here.
        if (!fileName.IsExecutable && runOnInstall) {
            throw new ArgumentException($"File '{fileName}' must be executable to be flagged for run on install.");
        }

        RelativeDirectory = relativeDirectory;
        FileName = fileName;
        Checksum = checksum;
        SizeInBytes = sizeInBytes;
        RunOnInstall = runOnInstall;
    }

    public RelativeDirectory RelativeDirectory { get; }
    public FileName FileName { get; }
    public Sha256Checksum Checksum { get; }
    public FileSizeBytes SizeInBytes { get; }
    public bool RunOnInstall { get; }

    public static Result<ManifestLine> FromDto(ManifestLineDto dto)
    {
        if (dto is null) {
            return Result.Failure<ManifestLine>("ManifestLineDto cannot be null.");
        }

        // An empty path fails early without calling Deconstruct; other parse exceptions are caught
        // and include the stack trace.
        Result<(RelativeDirectory relativeDirectory, FileName fileName)> fileRelativePathResult =
            string.IsNullOrEmpty(dto.FileRelativePath)
                ? Result.Failure<(RelativeDirectory relativeDirectory, FileName fileName)>("File relative path cannot be null or empty.")
                : Result.Try(DeconstructFileRelativePath, ExceptionFormatter.IncludeTrace);

        Result<Sha256Checksum> checksumResult = Result.Try(() => Sha256Checksum.From(dto.Checksum));
        Result<FileSizeBytes> sizeInBytesResult = Result.Try(() => FileSizeBytes.From(dto.SizeInBytes));

        if (fileRelativePathResult.IsSuccess && checksumResult.IsSuccess && sizeInBytesResult.IsSuccess) {
            (RelativeDirectory relativeDirectory, FileName fileName) = fileRelativePathResult.Value;
            // Wrapped in Result.Try because the constructor throws when RunOnInstall is true for a
            // non-executable name, turning that into a failure.
            return Result.Try(() => new ManifestLine(relativeDirectory, fileName, checksumResult.Value, sizeInBytesResult.Value, dto.RunOnInstall));
        }

        // Combine gathers only the failed results, so a bad checksum plus a bad size give two
        // messages, one per line.
        Result combined = new Result[] { fileRelativePathResult, checksumResult, sizeInBytesResult }.Combine(Environment.NewLine);

        return Result.Failure<ManifestLine>(combined.Error);


        (RelativeDirectory relativeDirectory, FileName fileName) DeconstructFileRelativePath()
        {
            // Runs only after the empty check above, so the path passed here is non-empty.
            return FilePath.Deconstruct(dto.FileRelativePath);
        }
    }
}
